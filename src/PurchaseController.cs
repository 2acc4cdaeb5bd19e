/*
 * Wraps the native billing plugin in one persistent controller. Awake keeps the first instance
 * across scene loads and destroys any later copy. Start asks the store for the configured
 * products. OnEnable and OnDisable attach and detach the handlers for the plugin's billing events.
 * Purchases and restores arrive only through those handlers, and a verified transaction matching
 * the first PurchaseId entry hides ads and sets RemoveAds to 1.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.Utility;


public class PurchaseController : MonoBehaviour
{
	/// <summary>
	/// Shared by Instance and Awake and filled by whichever of them runs first.
	/// </summary>
	private static PurchaseController _instance;

	/// <summary>
	/// Store identifiers that incoming transactions are compared against. Index 0 is the
	/// ad-removing product. A restored product that doesn't match it is then compared with index 1,
	/// so that path needs two entries.
	/// </summary>
	public string[] PurchaseId;
	private PurchaseController () {
    }	

	public static PurchaseController Instance
	{
		get
		{
			// Lazy path for access before any Awake has run: it adopts an instance already in the
			// scene and marks it persistent, or returns null if there is none.
			if (_instance == null)
			{
				
				_instance = FindObjectOfType<PurchaseController> ();
				if (_instance && _instance.gameObject)
                {
                    DontDestroyOnLoad(_instance.gameObject);
                }
              
			}
		
			return _instance;
		}
	}
	private void Awake()
	{
		Debug.Log ("Awake called !" + name);
		// The first controller to wake claims the slot and survives scene loads; any other copy
		// removes its own GameObject so only one stays.
		if (_instance == null)
		{
			_instance = this;
            DontDestroyOnLoad(this.gameObject);
            
        }
		else if(_instance != this)
		{
			Destroy(gameObject);
		}
	}
	// Use this for initialization
	void Start () 
	{
		// Runs after OnEnable, so the completion handler is subscribed before this request can
		// report back.
		RequestBillingProducts ();
	}
	
	public void BuyProduct(int num)
	{
		// num indexes the plugin's configured Products list, not PurchaseId; the outcome comes
		// back to OnDidFinishTransaction.
		NPBinding.Billing.BuyProduct (VoxelBusters.NativePlugins.NPSettings.Billing.Products [num]);
	}
	public void RestoreProduct()
	{
		// Results arrive in OnDidFinishRestoringPurchases.
		NPBinding.Billing.RestorePurchases ();
	}
	public void RequestBillingProducts()
	{
		NPBinding.Billing.RequestForBillingProducts (VoxelBusters.NativePlugins.NPSettings.Billing.Products);
	}

	void OnEnable()
	{
		// valid request is configured so we will received the valid produdcts while initilize the plugin 
		VoxelBusters.NativePlugins.Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;


		// here we are checking of product are actually purchessed or not
		VoxelBusters.NativePlugins.Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;


		// here restore if player acciden=tally delete the product 
		VoxelBusters.NativePlugins.Billing.DidFinishRestoringPurchasesEvent += OnDidFinishRestoringPurchases;
	}


	void OnDisable()
	{
		// Mirrors OnEnable so a disabled or destroyed controller is no longer called by these
		// static events.
		VoxelBusters.NativePlugins.Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishProductsRequest;
		VoxelBusters.NativePlugins.Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
		VoxelBusters.NativePlugins.Billing.DidFinishRestoringPurchasesEvent -= OnDidFinishRestoringPurchases;
	}

	void OnDidFinishRestoringPurchases (BillingTransaction[] _transactions, string _error)
	{
		Debug.Log(string.Format("Received restore purchases response. Error = {0}.", _error.GetPrintableString()));

		if (_transactions != null)
		{
			Debug.Log(string.Format("Count of transaction information received = {0}.", _transactions.Length));

			foreach (var _iTransaction in _transactions)
			{
				if (_iTransaction != null)
					Debug.Log("Product Identifier = " + _iTransaction.ProductIdentifier);

				// Skips null, unverified, and any state except RESTORED or PURCHASED; for example,
				// a verified RESTORED transaction passes while a FAILED one is skipped.
				if (_iTransaction == null
				    || _iTransaction.VerificationState != eBillingTransactionVerificationState.SUCCESS
				    || (_iTransaction.TransactionState != eBillingTransactionState.RESTORED
				        && _iTransaction.TransactionState != eBillingTransactionState.PURCHASED))
				{
					continue;
				}

				if (_iTransaction.ProductIdentifier == PurchaseId[0])
				{
					Debug.Log ("Test Purchased Successfully !");
					
					// Same ad removal that a fresh purchase triggers in OnDidFinishTransaction.
					ConsoliAds.Instance.HideBanner ();
					ConsoliAds.Instance.hideAds = true;
					Preferences.Instance.RemoveAds = 1;
				}

				else if (_iTransaction.ProductIdentifier == PurchaseId[1])
				{
					
				}
			}
		}
	}

	void OnDidFinishTransaction (BillingTransaction _transaction)
	{
		// Only a verified PURCHASED transaction for PurchaseId[0] has an effect; other products
		// and states are ignored here.
		if (_transaction!=null && _transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS && _transaction.TransactionState == eBillingTransactionState.PURCHASED && _transaction.ProductIdentifier == PurchaseId[0])
		{
			Debug.Log ("Test Purchased Successfully !");

			ConsoliAds.Instance.HideBanner ();
			ConsoliAds.Instance.hideAds = true;
			Preferences.Instance.RemoveAds = 1;
		}
	}

	void OnDidFinishProductsRequest (BillingProduct[] _regProductsList, string _error)
	{
	}
}
