/*
 * Copies localized strings from LanguageManager.textContainer into the assigned UI Text arrays. It
 * then stores language-dependent strings in static fields of the shop, block, mini-game and
 * clothing classes, and asks each shop item under TabsShopObject to refresh. Every array is filled
 * index by index, so each container list needs at least as many entries as its matching array, or
 * an out-of-range exception is thrown. UpdateAllTexts is the entry point and reads the container,
 * so it must run after the container is loaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextManager : MonoBehaviour {

	/// <summary>
	/// Element i of each array receives string i of the same-named container list, so the order of
	/// UI elements must match the order of strings.
	/// </summary>
	public Text[] settingsButtons;
	public Text[] shopMain;
	public Text[] foodTabs;
	public Text[] foodCatalogTabs;
	public Text[] breakfastButtons;
	public Text[] dinnerButtons;
	public Text[] drinksButtons;
	public Text[] fruitButtons;
	public Text[] snackButtons;
	public Text[] sweetsButtons;
	public Text[] potionButtons;
	public Text[] potionDescriptions;
	public Text[] clothesButtons;
	public Text[] coinsButtons;
	/// <summary>
	/// levelUp reads from levelUpText, the one container list whose name differs from its array.
	/// </summary>
	public Text[] levelUp;
	public Text[] miniGames;
	public Text[] exitMenu;

	public GameObject TabsShopObject;

	void Start () {

	}
	
	public void UpdateAllTexts() {

		for (int i = 0; i < settingsButtons.Length; i++)
		{
			settingsButtons[i].text = LanguageManager.textContainer.settingsButtons[i];
		}

		for (int i = 0; i < shopMain.Length; i++)
		{
			shopMain[i].text = LanguageManager.textContainer.shopMain[i];
		}

		for (int i = 0; i < foodTabs.Length; i++)
		{
			foodTabs[i].text = LanguageManager.textContainer.foodTabs[i];
		}

		for (int i = 0; i < foodCatalogTabs.Length; i++)
		{
			foodCatalogTabs[i].text = LanguageManager.textContainer.foodCatalogTabs[i];
		}

		for (int i = 0; i < breakfastButtons.Length; i++)
		{
			breakfastButtons[i].text = LanguageManager.textContainer.breakfastButtons[i];
		}

		for (int i = 0; i < dinnerButtons.Length; i++)
		{
			dinnerButtons[i].text = LanguageManager.textContainer.dinnerButtons[i];
		}

		for (int i = 0; i < drinksButtons.Length; i++)
		{
			drinksButtons[i].text = LanguageManager.textContainer.drinksButtons[i];
		}
		
		for (int i = 0; i < fruitButtons.Length; i++)
		{
			fruitButtons[i].text = LanguageManager.textContainer.fruitButtons[i];
		}

		for (int i = 0; i < snackButtons.Length; i++)
		{
			snackButtons[i].text = LanguageManager.textContainer.snackButtons[i];
		}

		for (int i = 0; i < sweetsButtons.Length; i++)
		{
			sweetsButtons[i].text = LanguageManager.textContainer.sweetsButtons[i];
		}

		for (int i = 0; i < potionButtons.Length; i++)
		{
			potionButtons[i].text = LanguageManager.textContainer.potionButtons[i];
		}

		for (int i = 0; i < potionDescriptions.Length; i++)
		{
			potionDescriptions[i].text = LanguageManager.textContainer.potionDescriptions[i];
		}

		for (int i = 0; i < clothesButtons.Length; i++)
		{
			clothesButtons[i].text = LanguageManager.textContainer.clothesButtons[i];
		}

		for (int i = 0; i < coinsButtons.Length; i++)
		{
			coinsButtons[i].text = LanguageManager.textContainer.coinsButtons[i];
		}

		for (int i = 0; i < levelUp.Length; i++)
		{
			levelUp[i].text = LanguageManager.textContainer.levelUpText[i];
		}

		for (int i = 0; i < miniGames.Length; i++)
		{
			miniGames[i].text = LanguageManager.textContainer.miniGames[i];
		}

		for (int i = 0; i < exitMenu.Length; i++)
		{
			exitMenu[i].text = LanguageManager.textContainer.exitMenu[i];
		}

		// Each of these methods assigns its static title before refreshing the items.
		UpdateBuyTextsLanguage();
		UpdateBlockTextsLanguage();
		UpdateCurrencyTextsLanguage();

		// Mini-game strings go into static fields. ClothesObject takes only the first entry of the
		// clothes level text.
		MiniGameManager.miniGameText = LanguageManager.textContainer.miniGamesText;
		MiniGameManager.miniGameDescriptions = LanguageManager.textContainer.miniGamesDescriptions;
		MiniGameManager.fruitJumpingText = LanguageManager.textContainer.fruitJumpingText;
		MiniGameManager.exitMenuText = LanguageManager.textContainer.exitMenu;
		MiniGameManager.needMoneyMenu = LanguageManager.textContainer.needMoneyMenu;

		ClothesObject.clothesLvlOpen = LanguageManager.textContainer.clothesLvlText[0];
	}

	public void UpdateBuyTextsLanguage() {

        Buy.yourHaveTitle = LanguageManager.textContainer.yourHaveText[0];
        // Passing true includes inactive children, so items in hidden shop tabs are refreshed too.
        Buy[] buyObjects = TabsShopObject.GetComponentsInChildren<Buy>(true);
        foreach(Buy buy in buyObjects) {
            buy.UpdateLanguageTexts();
        }

         BuyPotion.yourHaveTitle = LanguageManager.textContainer.yourHaveText[0];
         BuyPotion[] buyPotionObjects = TabsShopObject.GetComponentsInChildren<BuyPotion>(true);
        foreach(BuyPotion buy in buyPotionObjects) {
            buy.UpdateLanguageTexts();
        }
    }

    public void UpdateBlockTextsLanguage() {
        Block.levelOpenText = LanguageManager.textContainer.levelOpenText[0];
        // The same pattern as for Buy: set the shared level text, then refresh every Block,
        // including inactive ones.
        Block[] blockObjects = TabsShopObject.GetComponentsInChildren<Block>(true);
        foreach(Block block in blockObjects) {
            block.UpdateLanguageTexts();
        }
    }

	public void UpdateCurrencyTextsLanguage() {
		
	}
}
