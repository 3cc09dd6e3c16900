using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

public class IapController : MonoBehaviour, IStoreListener
{
    public static IapController current;
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    protected void Awake()
    {
        current = this;
    }

    // Use this for initialization
    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }

    protected void OnDestroy()
    {
        current = null;
    }

    public const string kProductIdPrefix = "pze.elronia.";
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        ProductCatalog catalog = ProductCatalog.LoadDefaultCatalog();
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (ProductCatalogItem item in catalog.allProducts)
        {
            if (item.allStoreIDs.Count > 0)
            {
                var ids = new IDs();
                foreach (StoreID storeId in item.allStoreIDs)
                {
                    ids.Add(storeId.id, new string[] { storeId.store });
                }
                builder.AddProduct(item.id, item.type, ids);
            }
            else
            {
                builder.AddProduct(item.id, item.type);
            }
        }
        UnityPurchasing.Initialize(this, builder);
    }
    
    
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyConsumable()
    {
        // Buy the consumable product using its general identifier. Expect a response either
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID("pixelzombie.elronia.100coin");
    }

    public void buyProduct(string productId )
    {
        BuyProductID(productId );
    }


    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                LoadingPanel.show(float.MaxValue, 1f);
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                runBuyFailureAction(product);
            }
        }
        else
        {
            // Otherwise ...
            Debug.Log("BuyProductID FAIL. Not initialized.");
            runBuyFailureAction(null);
        }
    }


    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google. 
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
                {
                    // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                    // no purchases are available to be restored.
                    Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                    OSD.showHintOsd(Localization.Get("ui_restoreSuccess"));
                });
        }
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("Iap=>OnInitialized: PASS");
        
        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("Iap=>OnInitializeFailed InitializationFailureReason:" + error);
    }


    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        processPruchaseResultForUserData(args.purchasedProduct.definition.id);

        Product product = args.purchasedProduct;
        ReYunSDKController.current.trackPaySuccess(product.transactionID, product.metadata.localizedTitle, product.metadata.isoCurrencyCode, Convert.ToSingle(product.metadata.localizedPrice));

        runBuySuccessAction(args.purchasedProduct);
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
        
        if (failureReason == PurchaseFailureReason.UserCancelled)
        {
            LoadingPanel.remove();
        }
        else
        {
            runBuyFailureAction(product);
        }
    }

    public static void processPruchaseResultForUserData(string productId)
    {
        string subId = getSubId(productId);
        int coinId = Convert.ToInt32(subId);
        int coinAdded = CSVManager<IapCoinManager>.sharedManager().getCoinReward(coinId);
        UserData.current.coin += coinAdded;
        MoneyNode.refresh();
    }

    public static string getProductId(string suffix)
    {
        return string.Format("{0}{1}", kProductIdPrefix, suffix);
    }

    public static string getSubId(string productId)
    {
        return productId.Substring(kProductIdPrefix.Length);
    }

	public string getProductPriceStr(string productId){
		if (m_StoreController == null) {
			return "--";
		}
		Product product = m_StoreController.products.WithID(productId);
		if (product != null && product.availableToPurchase) {
			return product.metadata.localizedPriceString;
		} else {
			return "--";
		}
	}
	
	void runBuyFailureAction(Product product) {
        LoadingPanel.remove();
		Hashtable info = new Hashtable ();
		info ["productId"] = product == null ? string.Empty : product.definition.id;
		info ["success"] = false;
		NotificationCenter.DefaultCenter ().postNotification ("iapResult", info);
	}

	void runBuySuccessAction(Product product) {
        LoadingPanel.remove();
		string productId = product.definition.id;
		Hashtable info = new Hashtable ();
		info ["productId"] = productId;
		info ["success"] = true;
		NotificationCenter.DefaultCenter ().postNotification ("iapResult", info);
	}
}
