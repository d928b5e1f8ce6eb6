using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The game's store listener: initialises the store with the coin packs, the double-coins week and
/// the ad removal, fills BayCoin.packsPrices with the store's prices and raises the matching event
/// when a purchase completes.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    private static IStoreController storeController;

    public static event Action<PurchaseEventArgs> OnPurchaseConsumable;
    public static event Action<PurchaseEventArgs> OnPurchaseNonConsumable;

    private string[] consumableProducts = new string[5]
    {
        "ru.lordatec.foks.pack_500",
        "ru.lordatec.foks.pack_1000",
        "ru.lordatec.foks.pack_4000",
        "ru.lordatec.foks.pack_10000",
        "ru.lordatec.foks.doublegame"
    };
    private string[] nonConsumableProducts = new string[1] { "ru.lordatec.foks.disablingadvertising" };

    private void Awake()
    {
        // The store is set up once; a copy made by a reload of the room does nothing.
        if (storeController != null)
        {
            return;
        }
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in consumableProducts)
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        foreach (string id in nonConsumableProducts)
        {
            builder.AddProduct(id, ProductType.NonConsumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    /// <summary>
    /// A coin pack's button buys its product id.
    /// </summary>
    public static void BuyProduct(string productId)
    {
        if (storeController != null)
        {
            storeController.InitiatePurchase(productId);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        foreach (Product product in controller.products.all)
        {
            BayCoin.packsPrices[product.definition.id] = product.metadata.localizedPriceString;
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store initialization failed: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.type == ProductType.Consumable)
        {
            OnPurchaseConsumable?.Invoke(args);
        }
        else
        {
            OnPurchaseNonConsumable?.Invoke(args);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase failed: " + product?.definition.id + " - " + failureReason);
    }
}
