/*
 * Sells five consumable coin packs and a non-consumable ad removal through Unity IAP. Start
 * initialises purchasing and registers all six product IDs. The store controller and extension
 * provider are static fields, so they outlive this component and let a later instance skip
 * initialisation. UI buttons call the Buy methods, which go through BuyProductID to the
 * controller. The store then calls ProcessPurchase, which adds coins or sets the RemoveAds flag in
 * PlayerPrefs. InstanceIAP points at the most recently awakened instance.
 */
using UnityEngine;
using UnityEngine.Purchasing;


public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// ProcessPurchase matches delivered purchases against these IDs with an ordinal,
    /// case-sensitive comparison.
    /// </summary>
    public static string Coins_5000 = "coins5k";
    public static string Coins_11000 = "coins11k";
    public static string Coins_17000 = "coins17k";
    public static string Coins_24000 = "coins24k";
    public static string Coins_30000 = "coins30k";
    public static string removeAds = "removeads";

    public static IAPManager InstanceIAP;

    // Unity IAP objects 

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public GameObject RemoveAdsButton;

    void Awake()
    {
        InstanceIAP = this;

        // Writes 0 only when the key is absent, so a stored 1 from an earlier purchase is kept.
        if (!PlayerPrefs.HasKey("RemoveAds"))
            PlayerPrefs.SetInt("RemoveAds", 0);

        RemoveAdsButton.SetActive(false);
    }

    void Start()
    {
        // Because the controller is static, initialisation is skipped once any instance has
        // completed it.
        if (m_StoreController == null)
            InitializePurchasing();
    }

    public void InitializePurchasing()
    {
        // Both fields are assigned together in OnInitialized, so either being null means
        // initialisation hasn't succeeded.
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(Coins_5000, ProductType.Consumable);
        builder.AddProduct(Coins_11000, ProductType.Consumable);
        builder.AddProduct(Coins_17000, ProductType.Consumable);
        builder.AddProduct(Coins_24000, ProductType.Consumable);
        builder.AddProduct(Coins_30000, ProductType.Consumable);
        builder.AddProduct(removeAds, ProductType.NonConsumable);

        // Initialisation completes asynchronously through OnInitialized or OnInitializeFailed;
        // until OnInitialized runs, BuyProductID only logs a failure.
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyCoins5000()
    {
        BuyProductID(Coins_5000);
    }
    public void BuyCoins11000()
    {
        BuyProductID(Coins_11000);
    }
    public void BuyCoins17000()
    {
        BuyProductID(Coins_17000);
    }
    public void BuyCoins24000()
    {
        BuyProductID(Coins_24000);
    }
    public void BuyCoins30000()
    {
        BuyProductID(Coins_30000);
    }
    public void NOAdsButton()
    {
        BuyProductID(removeAds);
    }

    void BuyProductID(string productId)
    {

        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // WithID returns null for an unknown ID. That case and a product marked unavailable
            // are both refused with a log line.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }


    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Credited amounts differ from the ID names: coins11k adds 12000, coins17k 20000, coins24k
    /// 32000 and coins30k 45000; only coins5k adds what its name says. For example, 1000 coins plus
    /// coins24k gives 33000.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, Coins_5000, System.StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 5000);
            Debug.Log("Congrats you have bought 5000 coins");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, Coins_11000, System.StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 12000);
            Debug.Log("Congrats you have bought 12000 coins");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, Coins_17000, System.StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 20000);
            Debug.Log("Congrats you have bought 20000 coins");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, Coins_24000, System.StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 32000);
            Debug.Log("Congrats you have bought 32000 coins");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, Coins_30000, System.StringComparison.Ordinal))
        {
            PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") + 45000);
            Debug.Log("Congrats you have bought 45000 coins");
        }
        else if (string.Equals(args.purchasedProduct.definition.id, removeAds, System.StringComparison.Ordinal))
        {
            // A stored 1 records the ad removal, and the button is hidden at once.
            PlayerPrefs.SetInt("RemoveAds", 1);
            RemoveAdsButton.SetActive(false);
            Debug.Log("No more Ads");
            
        }

        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete is returned for every product, unrecognised ones included, so the store is told
        // each purchase is finished.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
