/*
 * Credits in-app purchases. The surviving singleton subscribes to PurchaseManager's consumable and
 * non-consumable events, maps each product id to a title in the database's coin section, adds that
 * title's coins, sets the ad-free or double-game flags, saves, and raises BayCoin.byed.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class Purchaser : MonoBehaviour
{
    private static Purchaser purchaserInstance;

    void Start()
    {
        // The check runs in Start, and a duplicate returns before subscribing, so each purchase
        // event is handled only once.
        if (purchaserInstance == null)
        {
            purchaserInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }
        PurchaseManager.OnPurchaseConsumable += (PurchaseEventArgs args) =>
        {
            PurchasePack(args.purchasedProduct.definition.id);
            Debug.Log("You purchase: " + args.purchasedProduct.definition.id + " - Consumable");
        };
        PurchaseManager.OnPurchaseNonConsumable += (PurchaseEventArgs args) =>
        {
            PurchasePack(args.purchasedProduct.definition.id);
            Debug.Log("You purchase: " + args.purchasedProduct.definition.id + " - NonConsumable");
        };
    }

    private void PurchasePack(string packId)
    {
        string Title = string.Empty;

        #region Покупка Pack'ов монет и прочего
        // Only the six listed ids set a title. Any other id leaves Title empty, and neither flag
        // branch runs.
        if (packId == "ru.lordatec.foks.pack_500") { Title = "Pack_500"; }

        else
        if (packId == "ru.lordatec.foks.pack_1000") { Title = "Pack_1000"; }

        else
        if (packId == "ru.lordatec.foks.pack_4000") { Title = "Pack_4000"; }

        else
        if (packId == "ru.lordatec.foks.pack_10000") { Title = "Pack_10000"; }

        else
        if (packId == "ru.lordatec.foks.disablingadvertising") { Title = "DisablingAdvertising"; }

        else
        if (packId == "ru.lordatec.foks.doublegame") { Title = "DoubleGame"; }
        #endregion

        // Adds the "coins" attribute from the coin section. HasCoin returns 0 when no component
        // matches.
        ParameterManager.Coins += ParameterManager.HasCoin(Title, "coins");
        DataSaver.Save("Coins", ParameterManager.Coins);

        if (Title == "DisablingAdvertising")
        {
            MiniGameManager.SaveDisablingAdvertising();
            MiniGameManager.disablingAdvertising = true;
        }

        if (Title == "DoubleGame")
        {
            MiniGameManager.SaveEndingDoubleGameData();
            MiniGameManager.doubleGame = true;
        }

        // Saves all data after the coins and flags change so the purchase is not lost.
        DataSaver.SaveAll();

        BayCoin.byed = true;
    }
}
