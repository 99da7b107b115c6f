/*
 * Sells four consumable token packs through Unity IAP. Start registers the product ids with the
 * store, and OnInitialized keeps the returned controller and extensions in static fields that
 * every instance shares. The Buy methods start a purchase only once both are set, and otherwise
 * they rebuild the configuration. When the store reports a purchase, ProcessPurchase maps the
 * product id to the matching Shop offer handler.
 */
using Stores;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Purchaser : MonoBehaviour, IStoreListener
{
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider; 

	/// <summary>
	/// These are the default product ids. Both initialization methods swap in a second set when the
	/// app runs under the other bundle identifier, and ProcessPurchase compares against whichever
	/// set is current.
	/// </summary>
	private string tokensPlus20   = "com.meltevio.detective_story.coins20";
	private string tokensPlus60   = "com.meltevio.detective_story.coins60";
	private string tokensPlus100  = "com.meltevio.detective_story.coins100";
	private string tokensPlus400 = "com.meltevio.detective_story.coins400";
	
	/// <summary>
	/// Used only by BuyConsumable; the initialization methods register only the four token ids.
	/// </summary>
	public static string kProductIDConsumable =  "YOUR_STORE_PUBLIC_KEY";
	
	public static string kProductIDNonConsumable =  "nonconsumable";
	public static string kProductIDSubscription =  "subscription";
	
	// Apple App Store-specific product identifier for the subscription product.
	private static string kProductNameAppleSubscription =  "com.unity3d.subscription.new";
	
	// Google Play Store-specific product identifier subscription product.
	private static string kProductNameGooglePlaySubscription =  "com.unity3d.subscription.original"; 
	
	void Start()
	{
		InitializePurchasing();
	}

    public void InitializePurchasing()
    {
        // Returns early once the static references are set, so later instances reuse the first
        // initialization instead of registering again.
        if (IsInitialized())
        { return; }
        if (Application.bundleIdentifier == "com.meltevio.detective_story_adfree")
        {
            tokensPlus20 = "com.meltevio.detective_story_paid.coins20";
            tokensPlus60 = "com.meltevio.detective_story_paid.coins60";
            tokensPlus100 = "com.meltevio.detective_story_paid.coins100";
            tokensPlus400 = "com.meltevio.detective_story_paid.coins400";
        }


        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(tokensPlus20, ProductType.Consumable);
        builder.AddProduct(tokensPlus60, ProductType.Consumable);
        builder.AddProduct(tokensPlus100, ProductType.Consumable);
        builder.AddProduct(tokensPlus400, ProductType.Consumable);
        
		UnityPurchasing.Initialize (this, builder);
	}
    
    /// <summary>
    /// Same as InitializePurchasing but without the IsInitialized guard, so it always starts a new
    /// initialization; it is the retry path after failed buys and a failed initialization.
    /// </summary>
    public void ForceInitializePurchasing()
    {
        if (Application.bundleIdentifier == "com.meltevio.detective_story_adfree")
        {
            tokensPlus20 = "com.meltevio.detective_story_paid.coins20";
            tokensPlus60 = "com.meltevio.detective_story_paid.coins60";
            tokensPlus100 = "com.meltevio.detective_story_paid.coins100";
            tokensPlus400 = "com.meltevio.detective_story_paid.coins400";
        }


        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.AddProduct(tokensPlus20, ProductType.Consumable);
        builder.AddProduct(tokensPlus60, ProductType.Consumable);
        builder.AddProduct(tokensPlus100, ProductType.Consumable);
        builder.AddProduct(tokensPlus400, ProductType.Consumable);

        UnityPurchasing.Initialize(this, builder);
    }

	
	private bool IsInitialized()
	{
		// Both references arrive together in OnInitialized, so either being null means
		// initialization has not completed.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	
	
	public void BuyConsumable()
	{
		BuyProductID(kProductIDConsumable);
	}

    public void Buy20Tokens()
    {
		BuyProductID(tokensPlus20);
    }
	
	public void Buy60Tokens()
	{
		BuyProductID(tokensPlus60);
	}

	public void Buy100Tokens()
	{
		BuyProductID(tokensPlus100);
	}

	public void Buy400Tokens()
	{
		BuyProductID(tokensPlus400);
	}
	
	
	void BuyProductID(string productId)
	{
		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);
			
			// A product the store did not return, or one not currently purchasable, falls through
			// to reinitializing.
			if (product != null && product.availableToPurchase)
			{
				Debug.Log (string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				// The purchase completes asynchronously, and the result comes back through
				// ProcessPurchase or OnPurchaseFailed.
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                ForceInitializePurchasing();
			}
		}
		else
		{
            
            Debug.Log("BuyProductID FAIL. Not initialized.");
            ForceInitializePurchasing();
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
        // A failure immediately starts a fresh initialization through ForceInitializePurchasing.
        ForceInitializePurchasing();   
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
        string productID = args.purchasedProduct.definition.id;

        // Ids are compared against the current set, so a coins60 purchase calls Offer2Clkicked; an
        // id matching none of the four grants nothing but still plays the sound and completes.
        if(productID == tokensPlus20)
        {
            GetShop().Offer1Clkicked(null, null);
        }
        else if (productID == tokensPlus60)
        {
            GetShop().Offer2Clkicked(null, null);
        }
        else if (productID == tokensPlus100)
        {
            GetShop().Offer3Clkicked(null, null);
        }
        else if (productID == tokensPlus400)
        {
            GetShop().Offer4Clkicked(null, null);
        }
        
        SoundsManager.Instance.Purchasing();

		// Complete tells the store the purchase has been delivered, so it is not reported again.
		return PurchaseProcessingResult.Complete;
	}

    private Shop GetShop()
    {
        // Looks the Shop up under the "UI Root" object on every purchase rather than caching it.
        return GameObject.Find("UI Root").GetComponentInChildren<Shop>();
    }

	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	}
}
