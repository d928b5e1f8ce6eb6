/*
 * Locks a shop item button until the player reaches the level that ParameterManager gives for this
 * object's name. Start and Update call BlockElement whenever ParameterManager.Level changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Block : MonoBehaviour
{
    public Text LevelOpen;
    public GameObject BlockIcon;
    public bool Food,Potion,Clothes;

    int level;
    int LevelNow;
    public static string levelOpenText;

    void Start()
    {
        level = ParameterManager.HasFoodToInt(this.gameObject.name, "levelopen");
        this.LevelNow = ParameterManager.Level;
        BlockElement();
    }
    private void Update()
    {
        if (this.LevelNow != ParameterManager.Level)
        {

            this.LevelNow = ParameterManager.Level;
            BlockElement();
        }
    }
    private void BlockElement( )
    {
        

        // Only items flagged Food are locked, since Potion and Clothes are never read. Example:
        // with level 5, LevelNow 3 and Food set, the button is disabled and shows "5" followed by
        // levelOpenText.
        if (this.LevelNow < level && Food)
        {
            this.gameObject.GetComponent<Button>().enabled = false;
            BlockIcon.SetActive(true);
            LevelOpen.text = level + levelOpenText;
        }
        else if(this.gameObject.GetComponent<Button>().enabled == false)
        {
            this.gameObject.GetComponent<Button>().enabled = true;
            BlockIcon.SetActive(false);
        }
    }

    public void UpdateLanguageTexts()
    {
        LevelOpen.text = level + levelOpenText;
    }
}
