/*
 * Chooses the interface language, loads its JSON text table from streaming assets into the shared
 * static textContainer, and cycles languages from a flag button. On first run Awake seeds the
 * saved "Language" key from the system language. After each load, the matching index is published
 * to PlayerPrefs and NotifyController.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class LanguageManager : MonoBehaviour
{
    public Image buttonImage;
    public Sprite[] flagSprites;
    public static TextContainer textContainer = new TextContainer();

    public TextManager textSystem;
    private string jsonText;
    private int languageIndex;

    /// <summary>
    /// Order here must match flagSprites, since both are indexed by languageIndex.
    /// </summary>
    private string[] languagesArray = new string[2] { "ru_RU", "en_US" };

    void Awake()
    {

        if (!PlayerPrefs.HasKey("Language"))
        {
            if (Application.systemLanguage == SystemLanguage.Russian || Application.systemLanguage == SystemLanguage.Ukrainian || Application.systemLanguage == SystemLanguage.Belarusian)
            {
                PlayerPrefs.SetString("Language", "ru_RU");
            }
            else
            {
                PlayerPrefs.SetString("Language", "en_US");
            }
        }

        LanguageLoad();

        // A saved code not in this array matches nothing, so languageIndex stays 0 and the sprite
        // is left unchanged.
        for (int i = 0; i < languagesArray.Length; i++)
        {
            if (PlayerPrefs.GetString("Language") == languagesArray[i])
            {
                languageIndex = i;
                buttonImage.sprite = flagSprites[i];
                PlayerPrefs.SetInt("languageId", languageIndex);
                NotifyController.languageID = languageIndex;
                break;
            }
        }
    }

    private void LanguageLoad()
    {
        var jsonPath = Path.Combine(Application.streamingAssetsPath, "Languages/" + PlayerPrefs.GetString("Language") + ".json");

        WWW reader = new WWW(jsonPath);

        // Spins until the read completes, so callers continue only once the new table is parsed.
        while (!reader.isDone)
        {
        }

        jsonText = reader.text;
        reader.Dispose();

        textContainer = JsonUtility.FromJson<TextContainer>(jsonText);


        textSystem.UpdateAllTexts();
    }

    public void switchButton()
    {
        // With two entries, index 0 goes to 1 and 1 wraps back to 0.
        if (languageIndex != languagesArray.Length - 1)
        {
            languageIndex++;
        }
        else
        {
            languageIndex = 0;
        }

        // Must be saved before LanguageLoad, which builds its file path from this key.
        PlayerPrefs.SetString("Language", languagesArray[languageIndex]);
        buttonImage.sprite = flagSprites[languageIndex];

        LanguageLoad();
        NotifyController.CancelAllNotifications();
        PlayerPrefs.SetInt("languageId", languageIndex);
        NotifyController.languageID = languageIndex;
    }
}
