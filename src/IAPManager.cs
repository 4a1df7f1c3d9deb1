/*
 * Sells one non-consumable product, "no_ads", through Unity IAP. Start initialises the store once:
 * the controller and extension provider are static, so they survive scene changes, and a later
 * IAPManager skips setup once OnInitialized has stored them. BuyNoAds asks the store to start a
 * purchase. The result arrives later in ProcessPurchase, which writes the flags that other scripts
 * read, or in OnPurchaseFailed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
    public static string PRODUCT_NO_ADS = "no_ads";

    static IStoreController m_StoreController;
    static IExtensionProvider m_StoreExtensionProvider;

    public static IAPManager Instance { get; set; }

    public GameObject prem;
    public GameObject premBtn;
    public GameObject premPanel;


    private void Awake()
    {
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        // Returns early if OnInitialized already ran, so the product is not registered and
        // initialised twice.
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(PRODUCT_NO_ADS,ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyNoAds()
    {
        BuyProductID(PRODUCT_NO_ADS);
        // Runs straight after the purchase request is sent, before the store reports any outcome.
        MenuManager.Instance.ActivateBtns(true);
    }

    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // A null product means the ID was not in the configuration; availableToPurchase false
            // means the store did not offer it.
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

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_NO_ADS, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

            Debug.Log("no ads");
            // "ads" = 50 turns off the ads in GameManager and LevelManager and makes hints show
            // without a video, and "progress" = 50 makes LevelManager unlock the level buttons up
            // to 50.
            PlayerPrefs.SetInt("ads", 50);
            PlayerPrefs.SetInt("progress", 50);
            prem.SetActive(false);
            premBtn.SetActive(false);
            premPanel.SetActive(false);
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Complete tells the store the purchase is finished, for recognised and unrecognised
        // products alike.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
