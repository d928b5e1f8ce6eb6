/*
 * Keeps a single persistent manager object across scene loads and destroys any later copy.
 */
using UnityEngine;

public class ProjectManagers : MonoBehaviour
{
    private static ProjectManagers projectManagersInstance;

    private void Awake()
    {
        if (projectManagersInstance == null)
        {
            projectManagersInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
    }
}
