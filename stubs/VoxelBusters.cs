// Stand-in for VoxelBusters' native billing, the app store (namespaces VoxelBusters.NativePlugins and
// VoxelBusters.Utility). It answers unpaid: a purchase ends FAILED and a restore brings back nothing,
// unless a test's own call has put the product's identifier in Billing.PaidProducts.
using System.Collections.Generic;
using System.Linq;

namespace VoxelBusters.NativePlugins
{
	public enum eBillingTransactionState { PURCHASED, FAILED, RESTORED }

	public enum eBillingTransactionVerificationState { SUCCESS, FAILED }

	public class BillingProduct
	{
		public string ProductIdentifier;
	}

	public class BillingTransaction
	{
		public string ProductIdentifier;
		public eBillingTransactionState TransactionState;
		public eBillingTransactionVerificationState VerificationState;
	}

	public class Billing
	{
		public delegate void RequestForBillingProductsCompletion(BillingProduct[] _regProductsList, string _error);
		public delegate void BuyProductCompletion(BillingTransaction _transaction);
		public delegate void RestorePurchasesCompletion(BillingTransaction[] _transactions, string _error);

		public static event RequestForBillingProductsCompletion DidFinishRequestForBillingProductsEvent;
		public static event BuyProductCompletion DidFinishProductPurchaseEvent;
		public static event RestorePurchasesCompletion DidFinishRestoringPurchasesEvent;
		public static readonly HashSet<string> PaidProducts = new HashSet<string>();

		/// <summary>
		/// Answers at once with the same array it was given, while the native plugin reports later
		/// with the details the store returns.
		/// </summary>
		public void RequestForBillingProducts(BillingProduct[] products)
		{
			if (DidFinishRequestForBillingProductsEvent != null) DidFinishRequestForBillingProductsEvent(products, null);
		}

		public void BuyProduct(BillingProduct product)
		{
			bool paid = PaidProducts.Contains(product.ProductIdentifier);
			if (DidFinishProductPurchaseEvent != null) DidFinishProductPurchaseEvent(new BillingTransaction { ProductIdentifier = product.ProductIdentifier,
				TransactionState = paid ? eBillingTransactionState.PURCHASED : eBillingTransactionState.FAILED,
				VerificationState = paid ? eBillingTransactionVerificationState.SUCCESS : eBillingTransactionVerificationState.FAILED });
		}

		public void RestorePurchases()
		{
			if (DidFinishRestoringPurchasesEvent != null) DidFinishRestoringPurchasesEvent(PaidProducts.Select(id => new BillingTransaction { ProductIdentifier = id,
				TransactionState = eBillingTransactionState.RESTORED, VerificationState = eBillingTransactionVerificationState.SUCCESS }).ToArray(), null);
		}
	}

	public static class NPBinding
	{
		public static Billing Billing = new Billing();
	}

	public class BillingSettings
	{
		public BillingProduct[] Products = new BillingProduct[0];
	}

	/// <summary>The configured products, which the host sets.</summary>
	public static class NPSettings
	{
		public static BillingSettings Billing = new BillingSettings();
	}
}

namespace VoxelBusters.Utility
{
	public static class StringExtensions
	{
		public static string GetPrintableString(this string s) { return s ?? "NULL"; }
	}
}
