// Stands in for Unity IAP (UnityEngine.Purchasing and UnityEngine.Purchasing.Security). A billing stand-in that answers UNPAID:
// - UnityPurchasing.Initialize succeeds (synchronously) with the products the ConfigurationBuilder configured; their metadata
//   carries no invented prices: localizedPriceString/isoCurrencyCode are empty and localizedPrice 0, the title is the id,
//   unless a test gave a price with StandinStore.SetPrice before initializing.
// - IStoreController.InitiatePurchase always ends in IStoreListener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined)
//   (ProductUnavailable for an unknown id). Only a test's own call StandinStore.ApproveNextPurchase() makes the next single
//   purchase succeed: ProcessPurchase gets a product whose receipt is {"Store":"StandinStore","TransactionID":..,"Payload":..}.
// - CrossPlatformValidator holds no key (GooglePlayTangle/AppleTangle.Data() are empty) and always refuses: Validate throws
//   InvalidSignatureException (an IAPSecurityException), so the game's receipt validation stays in force.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
	/// <summary>
	/// Each purchase runs from the controller's InitiatePurchase into StandinStore.Purchase, which
	/// uses up one queued approval under the lock and writes transactionID and the JSON receipt
	/// onto the shared Product. A product the listener answers with Pending is kept in a pending
	/// set, and every later purchase of it is declined. Approvals, the pending set and the counters
	/// are static, so they carry over from one Initialize to the next until Reset clears them.
	/// </summary>
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum PurchaseProcessingResult { Complete, Pending }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum AppStore { NotSpecified, GooglePlay, AmazonAppStore, AppleAppStore, MacAppStore, WinRT, fake }

	public interface IStoreExtension { }
	public interface IPurchasingModule { }
	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product, string payload);
		void InitiatePurchase(string productId, string payload);
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
	}
	public interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public class ProductDefinition
	{
		public ProductDefinition(string id, string storeSpecificId, ProductType type) { this.id = id; this.storeSpecificId = storeSpecificId; this.type = type; }
		public ProductDefinition(string id, ProductType type) : this(id, id, type) { }
		public string id { get; }
		public string storeSpecificId { get; }
		public ProductType type { get; }
		public bool enabled => true;
	}

	public class ProductMetadata
	{
		public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
		{ localizedPriceString = priceString; localizedTitle = title; localizedDescription = description; isoCurrencyCode = currencyCode; this.localizedPrice = localizedPrice; }
		public string localizedPriceString { get; }
		public string localizedTitle { get; }
		public string localizedDescription { get; }
		public string isoCurrencyCode { get; }
		public decimal localizedPrice { get; }
	}

	public class Product
	{
		internal Product(ProductDefinition definition, ProductMetadata metadata) { this.definition = definition; this.metadata = metadata; }
		public ProductDefinition definition { get; }
		public ProductMetadata metadata { get; }
		/// <summary>
		/// Always true here; in Unity this depends on what the store reports for the product.
		/// </summary>
		public bool availableToPurchase => true;
		public string transactionID { get; internal set; }
		public string receipt { get; internal set; }
	}

	public class ProductCollection
	{
		readonly Product[] m_All;
		internal ProductCollection(Product[] all) { m_All = all; }
		public Product[] all => m_All;
		public HashSet<Product> set => new HashSet<Product>(m_All);
		public Product WithID(string id) => m_All.FirstOrDefault(p => p.definition.id == id);
	}

	public class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
		public Product purchasedProduct { get; }
	}

	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> m_Dic = new Dictionary<string, string>();
		public void Add(string id, params string[] stores) { foreach (var s in stores) m_Dic[s] = id; }
		public void Add(string id, params object[] stores) { foreach (var s in stores) m_Dic[s.ToString()] = id; }
		internal string For(string store) => m_Dic.TryGetValue(store, out var v) ? v : null;
		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => m_Dic.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
	}

	public class GooglePlay { public const string Name = "GooglePlay"; }
	public class AppleAppStore { public const string Name = "AppleAppStore"; }

	public class StandardPurchasingModule : IPurchasingModule
	{
		static StandardPurchasingModule s_Instance;
		public static StandardPurchasingModule Instance() => s_Instance ??= new StandardPurchasingModule();
		/// <summary>
		/// The store argument is ignored, and every call gives the same module.
		/// </summary>
		public static StandardPurchasingModule Instance(AppStore androidStore) => Instance();
	}

	public class ConfigurationBuilder
	{
		readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();
		ConfigurationBuilder() { }
		/// <summary>
		/// The modules passed in are ignored.
		/// </summary>
		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();
		public HashSet<ProductDefinition> products => new HashSet<ProductDefinition>(m_Products);
		public ConfigurationBuilder AddProduct(string id, ProductType type) => AddProduct(id, type, null);
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			// Only the GooglePlay entry of storeIDs is kept as the store-specific id. Unity keeps
			// an id for each store.
			string specific = storeIDs?.For(GooglePlay.Name) ?? id;
			m_Products.RemoveAll(p => p.id == id);
			m_Products.Add(new ProductDefinition(id, specific, type));
			return this;
		}
		internal List<ProductDefinition> Definitions => m_Products;
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) => StandinStore.Initialize(listener, builder);
	}

	// The store behind the stand-in. Test hooks: ApproveNextPurchase(), SetPrice(..), Reset().
	public static class StandinStore
	{
		class Controller : IStoreController, IExtensionProvider
		{
			internal IStoreListener listener;
			internal ProductCollection collection;
			public ProductCollection products => collection;
			public void InitiatePurchase(Product product, string payload) => Purchase(this, product, product?.definition.id, payload);
			public void InitiatePurchase(string productId, string payload) => Purchase(this, collection.WithID(productId), productId, payload);
			public void InitiatePurchase(Product product) => InitiatePurchase(product, "");
			public void InitiatePurchase(string productId) => InitiatePurchase(productId, "");
			/// <summary>
			/// Controller implements no IStoreExtension, so this gives null for every extension. In
			/// Unity it returns the store's extension objects.
			/// </summary>
			public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;
		}

		static readonly object s_Lock = new object();
		static readonly HashSet<Product> s_Pending = new HashSet<Product>();
		static int s_Approvals;

		public static bool initialized { get; private set; }
		public static int purchasesFailed { get; private set; }
		public static int purchasesSucceeded { get; private set; }

		// Test hook: the next single purchase succeeds (the receipt still has to pass the game's own validation).
		public static void ApproveNextPurchase() { lock (s_Lock) s_Approvals++; }
		internal static void EngineReset() => Reset();
		public static void Reset() { lock (s_Lock) { s_Pending.Clear(); s_Approvals = 0; initialized = false; purchasesFailed = purchasesSucceeded = 0; } }

		internal static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (listener == null) throw new ArgumentNullException(nameof(listener));
			var defs = builder?.Definitions ?? new List<ProductDefinition>();
			if (defs.Count == 0) { listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable); return; }
			Product[] all = defs.Select(d => new Product(d, new ProductMetadata("", d.id, "", "", 0m))).ToArray();
			var c = new Controller { listener = listener, collection = new ProductCollection(all) };
			initialized = true;
			listener.OnInitialized(c, c);
		}

		static void Purchase(Controller c, Product product, string id, string payload)
		{
			if (product == null) { purchasesFailed++; c.listener.OnPurchaseFailed(new Product(new ProductDefinition(id ?? "", ProductType.Consumable), new ProductMetadata("", id ?? "", "", "", 0m)), PurchaseFailureReason.ProductUnavailable); return; }
			bool approved;
			lock (s_Lock)
			{
				if (s_Pending.Contains(product)) { approved = false; }
				else { approved = s_Approvals > 0; if (approved) s_Approvals--; }
			}
			if (!approved) { purchasesFailed++; c.listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined); return; }
			string tx = "standin." + Guid.NewGuid().ToString("N");
			product.transactionID = tx;
			product.receipt = JsonConvert.SerializeObject(new Dictionary<string, string>
			{
				["Store"] = "StandinStore", ["TransactionID"] = tx,
				["Payload"] = JsonConvert.SerializeObject(new Dictionary<string, string> { ["productId"] = product.definition.storeSpecificId, ["developerPayload"] = payload ?? "" }),
			});
			purchasesSucceeded++;
			if (c.listener.ProcessPurchase(new PurchaseEventArgs(product)) == PurchaseProcessingResult.Pending) lock (s_Lock) s_Pending.Add(product);
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public class IAPSecurityException : Exception
	{
		public IAPSecurityException() { }
		public IAPSecurityException(string message) : base(message) { }
	}
	public class InvalidSignatureException : IAPSecurityException
	{
		public InvalidSignatureException() : base("Receipt signature could not be verified: no store key is held by this build.") { }
	}
	public class InvalidReceiptDataException : IAPSecurityException { }

	public enum GooglePurchaseState { Purchased, Cancelled, Refunded }

	public interface IPurchaseReceipt
	{
		string transactionID { get; }
		string productID { get; }
		DateTime purchaseDate { get; }
	}

	public class GooglePlayReceipt : IPurchaseReceipt
	{
		public GooglePlayReceipt(string productID, string transactionID, string packageName, string purchaseToken, DateTime purchaseTime, GooglePurchaseState purchaseState)
		{ this.productID = productID; this.transactionID = transactionID; this.packageName = packageName; this.purchaseToken = purchaseToken; purchaseDate = purchaseTime; this.purchaseState = purchaseState; }
		public string productID { get; }
		public string transactionID { get; }
		public string packageName { get; }
		public string purchaseToken { get; }
		public DateTime purchaseDate { get; }
		public GooglePurchaseState purchaseState { get; }
	}

	// Generated into a Unity project by the IAP obfuscator from the store keys; this build holds none.
	public class GooglePlayTangle { public static byte[] Data() => new byte[0]; }
	public class AppleTangle { public static byte[] Data() => new byte[0]; }

	public class CrossPlatformValidator
	{
		readonly string m_BundleId;
		/// <summary>
		/// Both key arguments are ignored, and the bundle id is never compared. Unity's validator
		/// uses them to check receipt signatures and bundle ids.
		/// </summary>
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { m_BundleId = appBundleId; }
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string googleBundleId, string appleBundleId) { m_BundleId = googleBundleId; }
		// No key is held, so no signature can be verified: every receipt is refused.
		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			if (string.IsNullOrEmpty(unityIAPReceipt)) throw new InvalidReceiptDataException();
			throw new InvalidSignatureException();
		}
	}
}
