/*
 * Holds one language's interface strings as lists, filled by JsonUtility from a language file and
 * shared as LanguageManager.textContainer.
 */
using System.Collections.Generic;

public class TextContainer
{
    /// <summary>
    /// JsonUtility matches JSON keys to these public field names, so renaming a field needs the
    /// same key renamed in every language file, and each field must stay a serializable type such
    /// as List&lt;string&gt;.
    /// </summary>
    public List<string> settingsButtons = new List<string>();
    public List<string> shopMain = new List<string>(); 
    public List<string> foodTabs = new List<string>();
    public List<string> foodCatalogTabs = new List<string>();
    public List<string> yourHaveText = new List<string>();
    public List<string> levelOpenText = new List<string>();
    public List<string> breakfastButtons = new List<string>();
    public List<string> dinnerButtons = new List<string>();
    public List<string> drinksButtons = new List<string>();
    public List<string> fruitButtons = new List<string>();
    public List<string> snackButtons = new List<string>();
    public List<string> sweetsButtons = new List<string>();
    public List<string> potionButtons = new List<string>();
    public List<string> potionDescriptions = new List<string>();
    public List<string> clothesButtons = new List<string>();
    public List<string> clothesLvlText = new List<string>();
    public List<string> coinsButtons = new List<string>();
    public List<string> levelUpText = new List<string>();
    public List<string> currencyText = new List<string>();
    public List<string> miniGames = new List<string>();
    public List<string> miniGamesText = new List<string>();
    public List<string> miniGamesDescriptions = new List<string>();
    public List<string> exitMenu = new List<string>();
    public List<string> needMoneyMenu = new List<string>();
    public List<string> fruitJumpingText = new List<string>();
    public List<string> localNotificationTitles = new List<string>();
    public List<string> localNotificationTexts = new List<string>();
}
