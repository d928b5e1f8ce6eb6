/*
 * Shows the current ParameterManager level as text, rewritten every frame.
 */
using UnityEngine;

public class LevelNow : MonoBehaviour
{
    private void Update()
    {
        gameObject.GetComponent<UnityEngine.UI.Text>().text = ParameterManager.Level.ToString();
    }
}
