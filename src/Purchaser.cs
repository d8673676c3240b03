/*
 * Sells four consumable diamond packs through Unity IAP. Start initializes the store once and
 * keeps the controller in static fields shared by all instances. BuyProductID only records a
 * request; FixedUpdate keeps retrying it until the store is ready or the timeout passes, then
 * starts the purchase and hides the loading panel. The store later calls ProcessPurchase, which
 * credits diamonds for the bought id, saves CurrencyData and refreshes the optional diamond label.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Purchaser : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Upper bound for timeCount before CancelLoading drops a pending request.
    /// </summary>
    public float timeToCancelBuy = 5f;
    public Text diamondCurrencyText;
    public GameObject loadingPanel;
    private float timeCount;

    public static string diamond200Id = "diamond200";
    public static string diamond400Id = "diamond400";
    public static string diamond800Id = "diamond800";
    public static string diamond1600Id = "diamond1600";


    /// <summary>
    /// Static, so a store initialized by one instance is reused by later ones and Start skips
    /// initializing again.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    /// <summary>
    /// Set by BuyProductID and cleared once FixedUpdate starts a purchase, reports a missing
    /// product, or times out.
    /// </summary>
    private bool tryBuying;
    private string idOfProduct;

    private void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    private void FixedUpdate()
    {
        if (tryBuying)
        {
            // timeCount grows by Time.unscaledDeltaTime on each fixed step, so the check does not
            // depend on Time.timeScale; with the default of 5, the request is dropped once the sum
            // passes 5.
            if (timeCount <= timeToCancelBuy)
            {
                timeCount += Time.unscaledDeltaTime;
                if (IsInitialized())
                {
                    Product product = m_StoreController.products.WithID(idOfProduct);

                    if (product != null && product.availableToPurchase)
                    {
                        Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                        m_StoreController.InitiatePurchase(product);
                    }
                    else
                    {
                        Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                    }
                    // Cleared whether or not the product was found, so one request leads to at
                    // most one InitiatePurchase.
                    tryBuying = false;
                    loadingPanel.SetActive(false);
                    idOfProduct = null;
                }
                else
                {
                    // The request is not cleared here: it stays pending and is retried on the next
                    // fixed step until timeCount passes the limit.
                    Debug.Log("BuyProductID FAIL. Not initialized.");
                }
            }
            else
            {
                CancelLoading();
            }
        }
    }


    /// <summary>
    /// Returns early if the store is ready; otherwise it registers the four ids as consumables and
    /// starts initialization, which answers through OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(diamond200Id, ProductType.Consumable);
        builder.AddProduct(diamond400Id, ProductType.Consumable);
        builder.AddProduct(diamond800Id, ProductType.Consumable);
        builder.AddProduct(diamond1600Id, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyProductID(string productId)
    {
        // Only queues the request and resets the timer; a second call before the first is handled
        // replaces its id.
        idOfProduct = productId;
        loadingPanel.SetActive(true);
        tryBuying = true;
        timeCount = 0;
    }

    private void CancelLoading()
    {
        tryBuying = false;
        loadingPanel.SetActive(false);
        idOfProduct = null;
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
    /// Matches the id by exact ordinal comparison and adds that pack's fixed diamond amount;
    /// unknown ids are only logged. Complete is returned in every case, so the store treats the
    /// purchase as finished and does not deliver it again.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, diamond200Id, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            CurrencyData.Diamonds += 200;
            CurrencyData.Save();
            // The label is optional; the saved balance is updated even when no label is assigned.
            if (diamondCurrencyText != null)
            {
                diamondCurrencyText.text = CurrencyData.Diamonds.ToString();
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, diamond400Id, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            CurrencyData.Diamonds += 500;
            CurrencyData.Save();
            if (diamondCurrencyText != null)
            {
                diamondCurrencyText.text = CurrencyData.Diamonds.ToString();
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, diamond800Id, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            CurrencyData.Diamonds += 1000;
            CurrencyData.Save();
            if (diamondCurrencyText != null)
            {
                diamondCurrencyText.text = CurrencyData.Diamonds.ToString();
            }
        }
        else if (string.Equals(args.purchasedProduct.definition.id, diamond1600Id, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            CurrencyData.Diamonds += 2000;
            CurrencyData.Save();
            if (diamondCurrencyText != null)
            {
                diamondCurrencyText.text = CurrencyData.Diamonds.ToString();
            }
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}
