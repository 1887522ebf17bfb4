using UnityEngine;
using System;
using UnityEngine.Purchasing;


/// <summary>
/// Unity IAP calls back into this class through OnInitialized, OnInitializeFailed, ProcessPurchase
/// and OnPurchaseFailed once UnityPurchasing.Initialize has been called.
/// </summary>
public class Purchaser : IStoreListener
{
	public static string premiumPass    = "ralvirio.anagramquizzer.premiumpass" ;
	public static string cboxPlus       = "ralvirio.anagramquizzer.cardboxplus" ;
	public static string bundle         = "ralvirio.anagramquizzer.premiumpasscardboxplus" ;

	public static string kProductIDConsumable = "consumable";
	public static string kProductIDNonConsumable = "nonconsumable";
	public static string kProductIDSubscription = "subscription";

	/// <summary>
	/// Static, so the store connection is shared by every Purchaser instance; a later instance
	/// skips initialization once one has finished.
	/// </summary>
	private static IStoreController m_StoreController;
	private static IExtensionProvider m_StoreExtensionProvider;

	public decimal prodPrice = 0;
	public string  prodPriceStr = "";

	public decimal prodPriceCbox = 0;
	public string  prodPriceStrCbox = "";

	public decimal prodPricePack = 0;
	public string  prodPriceStrPack = "";

	/// <summary>
	/// Codes passed to saver.PingPurchaseComplete; this class never sends the _FAIL variants.
	/// </summary>
	public const int PURCHASE_FAILED  = 0;
	public const int PURCHASE_CANCEL  = 1;
	public const int PREMIUM_DEFEND   = 2;
	public const int PREMIUM_DEFEND_FAIL  = 3;
	public const int CBOX_DEFEND  = 4;
	public const int CBOX_DEFEND_FAIL  = 5;
	public const int BUND_DEFEND  = 6;
	public const int BUND_DEFEND_FAIL  = 7;

	private Saver saver;
	private MainMenu mm;

	public Purchaser()
	{
		// Both objects must exist in the scene when a Purchaser is built, or this constructor
		// throws.
		saver = GameObject.FindGameObjectWithTag("Saver").GetComponent<Saver>();
		mm    = GameObject.Find("Main Menu").GetComponent<MainMenu>();

		// The controller stays null until OnInitialized runs, so an instance built while
		// initialization is pending starts it again.
		if (m_StoreController == null)
		{
			//Initialize Function Part
			this.InitializePurchasing();
		}
	}
	public void InitializePurchasing()
	{
		//SET PRODUCT PRICE HERE TO SHOW PRICE UPON OPENING IAPSTORE
		saver.SetProductPrice    (new decimal(0.99f), "$0.99");
		saver.SetCardboxPrice    (new decimal(1.44f), "$1.44");
		saver.SetBundlePrice     (new decimal(2.99f), "$2.99");

		// Cached prices come from this instance's fields, which only OnInitialized fills.
		if (IsInitialized())//Check whether IAP is initialized.
		{
			//GET REAL PRICE IF INITIZALIZED
			saver.SetProductPrice    (prodPrice, prodPriceStr,
			                         prodPriceCbox, prodPriceStrCbox,prodPricePack, prodPriceStrPack);

			//SET PING TO PURCHASE INITIALIZED
			saver.PingPurchaseInit();

			return;
		}

		//Prepare the build to make IAP plugin conduting the real purchase action.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		//PUT PRODUCT ADD HERE
		builder.AddProduct(Purchaser.premiumPass, ProductType.NonConsumable);
		// NonConsumable, so the store keeps a receipt and OnInitialized can regrant the item
		// through hasReceipt.
		builder.AddProduct(Purchaser.cboxPlus,    ProductType.NonConsumable);
		builder.AddProduct(Purchaser.bundle,      ProductType.NonConsumable);

		//Do the initialize action
		UnityPurchasing.Initialize(this, builder);

		//Q.When IAP is initialized?
		//A.until IStoreListener method(OnInitialized) is called.
	}

	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}

	//INTERFACE FUNCTION FOR PURCHASE
	public void BuyConsumable()
	{
	}
	public void BuyPremiumPass()
	{
		BuyProductID (premiumPass);
	}
	public void BuyCardboxPlus()
	{
		BuyProductID (cboxPlus);
	}
	public void BuyBundle()
	{
		BuyProductID (bundle);
	}

	public void BuySubscription()
	{
	}
	//** INTERNAL ** Buy Product main function
	private void BuyProductID(string productId)
	{
		// When not initialized or the product is unavailable, nothing is sent to saver and the
		// caller gets no result.
		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);

			if (product != null && product.availableToPurchase)
			{
				//ASSIGN PRODUCT'S REAL MONEY AMOUNT

				if (productId.Equals (premiumPass))
				{
					// Replaces the placeholder price with the store's localized price before the
					// purchase starts.
					saver.SetProductPrice (product.metadata.localizedPrice,
					                       product.metadata.localizedPriceString);
				}
				else if (productId.Equals (cboxPlus))
				{
					saver.SetCardboxPrice (product.metadata.localizedPrice,
					                       product.metadata.localizedPriceString);
				}
				else if (productId.Equals (bundle))
				{
					saver.SetBundlePrice (product.metadata.localizedPrice,
					                      product.metadata.localizedPriceString);
				}

				//Purchase Initiate
				m_StoreController.InitiatePurchase(product);
			}
		}

		//FYI..
		//IF PURCHASE IS ANNOUNCED TO COMPLETED , THE ProcessPurchase METHOD WILL BE CALLED.
	}


	/// <summary>
	/// Only acts on iOS and macOS; on other platforms this does nothing. Restored items arrive
	/// through ProcessPurchase, so the result callback is left empty.
	/// </summary>
	public void RestorePurchases()
	{
		//IF IAP IS NOT INIT, TERMINATE PROCESS
		if (!IsInitialized())
		{
			return;
		}

		//CHECK HOST USING PLATFORM
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.OSXPlayer)
		{
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();

			apple.RestoreTransactions((result) => {
			});
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Pinged before the controller is stored, so IsInitialized is still false while saver
		// handles this call.
		saver.PingPurchaseInit ();

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;

		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		//PREMIUM PASS
		Product product = m_StoreController.products.WithID(premiumPass);

		//PRODUCT VARIFY - IS REGISTEREDE IN PLATFORM
		if (product != null && product.availableToPurchase)
		{
			prodPrice 			= product.metadata.localizedPrice;
			prodPriceStr 		= product.metadata.localizedPriceString;

			// Owned items are regranted on every start, using the same code that ProcessPurchase
			// sends.
			if (product.hasReceipt) {
				//Already bought
				saver.PingPurchaseComplete (PREMIUM_DEFEND);
			}

			//SUCCESS
			Debug.Log( product.metadata.localizedTitle +", "+ prodPriceStr);
			// Runs whether or not the item is owned, so the shown price always comes from the
			// store.
			saver.SetProductPrice (prodPrice, prodPriceStr);

		}
		//FAIL REASON
		else if (product == null)
			Debug.Log("P Pass : Product is null");
		else if (!product.availableToPurchase)
			Debug.Log("P Pass : Product is unavailabe");


		//CARDBOX
		product = m_StoreController.products.WithID(cboxPlus);

		//PRODUCT VARIFY - IS REGISTEREDE IN PLATFORM
		if (product != null && product.availableToPurchase)
		{
			prodPriceCbox 		 = product.metadata.localizedPrice;
			prodPriceStrCbox 	 = product.metadata.localizedPriceString;

			if (product.hasReceipt) {
				//Already bought
				saver.PingPurchaseComplete (CBOX_DEFEND);
			}

			//SUCCESS
			Debug.Log( product.metadata.localizedTitle +", "+ prodPriceStrCbox);
			saver.SetCardboxPrice (prodPriceCbox, prodPriceStrCbox);

		}
		//FAIL REASON
		else if (product == null)
			Debug.Log("Cbox : Product is null");
		else if (!product.availableToPurchase)
			Debug.Log("Cbox : Product is unavailabe");


		//Bundle
		product = m_StoreController.products.WithID(bundle);

		//PRODUCT VARIFY - IS REGISTEREDE IN PLATFORM
		if (product != null && product.availableToPurchase) {
			prodPricePack 		   = product.metadata.localizedPrice;
			prodPriceStrPack 	   = product.metadata.localizedPriceString;

			if (product.hasReceipt) {
				//Already bought
				saver.PingPurchaseComplete (BUND_DEFEND);
			}

			//SUCCESS
			Debug.Log (product.metadata.localizedTitle + ", " + prodPriceStrPack);
			saver.SetBundlePrice (prodPricePack, prodPriceStrPack);

		} else {
			//FAIL REASON
			if (product == null) {
				Debug.Log ("Cbox Pass : Product is null");
			} else if (!product.availableToPurchase) {
				Debug.Log ("Cbox Pass : Product is unavailabe");
			}

		}	
	}

	/// <summary>
	/// Saver gets no ping here, so the placeholder prices stay on screen.
	/// </summary>
	public void OnInitializeFailed( InitializationFailureReason error)
	{
		//FAIL
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}



	//Called after successful purchase
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		//TURN BACK - PURCHASE PLATFORM HANDLED RESULT PROCESS
		if (String.Equals(args.purchasedProduct.definition.storeSpecificId, premiumPass, StringComparison.Ordinal))
		{
			//PLACE 4 BENEFIT
			saver.PingPurchaseComplete (PREMIUM_DEFEND);

		}
		else if (String.Equals(args.purchasedProduct.definition.storeSpecificId, cboxPlus, StringComparison.Ordinal))
		{
			//PLACE 4 BENEFIT
			saver.PingPurchaseComplete (CBOX_DEFEND);

		}
		else if (String.Equals(args.purchasedProduct.definition.storeSpecificId, bundle, StringComparison.Ordinal))
		{
			//PLACE 4 BENEFIT
			saver.PingPurchaseComplete (BUND_DEFEND);

		}
		else 
		{
			// An unrecognized product is reported as a cancel, not a failure.
			saver.PingPurchaseComplete (Purchaser.PURCHASE_CANCEL);
		}

		// Complete tells the store the purchase is finished and will not be redelivered, so the
		// benefit must already be granted.
		return PurchaseProcessingResult.Complete;
	}


	/// <summary>
	/// Every failure reason, user cancel included, is reported as PURCHASE_FAILED.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		//TELL MM ITEM PURCHASE FAILED
		saver.PingPurchaseComplete (PURCHASE_FAILED);
	}

}
