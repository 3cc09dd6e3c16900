// Stand-in for Unity IAP's UnityPurchasing, store listener/controller/extension interfaces and Product: a local store that answers unpaid unless Engine.billingPaid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace UnityEngine.Purchasing {

	public enum PurchaseProcessingResult {
		Complete,
		Pending
	}

	public enum PurchaseFailureReason {
		ProductUnavailable,
		UserCancelled,
		PaymentDeclined
	}

	public enum InitializationFailureReason {
		NoProductsAvailable
	}

	public class ProductMetadata {
		public string localizedPriceString { get; private set; }
		public string localizedTitle { get; private set; }
		public string localizedDescription { get; private set; }
		public string isoCurrencyCode { get; private set; }
		public decimal localizedPrice { get; private set; }

		public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice) {
			this.localizedPriceString = priceString;
			this.localizedTitle = title;
			this.localizedDescription = description;
			this.isoCurrencyCode = currencyCode;
			this.localizedPrice = localizedPrice;
		}
	}

	public class Product {
		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; private set; }
		public string transactionID { get; internal set; }
		public string receipt { get; internal set; }

		internal Product(ProductDefinition definition, ProductMetadata metadata) {
			this.definition = definition;
			this.metadata = metadata;
			this.availableToPurchase = true;
		}
	}

	public class ProductCollection {
		private Product[] products;

		internal ProductCollection(Product[] products) {
			this.products = products;
		}

		public Product[] all {
			get { return products; }
		}

		public Product WithID(string id) {
			return Array.Find(products, p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; private set; }

		internal PurchaseEventArgs(Product purchasedProduct) {
			this.purchasedProduct = purchasedProduct;
		}
	}

	public interface IStoreListener {
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void InitiatePurchase(string productId);
	}

	public interface IStoreExtension {
	}

	public interface IAppleExtensions : IStoreExtension {
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider {
		T GetExtension<T>() where T : IStoreExtension;
	}

	public static class UnityPurchasing {
		// Offers the builder's products with the catalogue's titles and prices; answers the listener on a later frame.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder) {
			Dictionary<string, ProductCatalogItem> items = new Dictionary<string, ProductCatalogItem>();
			foreach (ProductCatalogItem item in ProductCatalog.LoadDefaultCatalog().allProducts) {
				items[item.id] = item;
			}
			List<Product> products = new List<Product>();
			foreach (ProductDefinition def in builder.products) {
				ProductCatalogItem item;
				items.TryGetValue(def.id, out item);
				decimal price = item == null ? 0m : item.price;
				string title = item == null || item.title == string.Empty ? def.id : item.title;
				string description = item == null ? string.Empty : item.description;
				string priceString = "$" + price.ToString("0.00", CultureInfo.InvariantCulture);
				products.Add(new Product(def, new ProductMetadata(priceString, title, description, "USD", price)));
			}
			Debug.Log(string.Format("UnityPurchasing.Initialize: {0} products, store {1}", products.Count, StandardPurchasingModule.storeName));
			LocalStore store = new LocalStore(listener, new ProductCollection(products.ToArray()));
			Later.Call(1, () => {
				if (products.Count == 0) {
					Debug.Log("UnityPurchasing: OnInitializeFailed(NoProductsAvailable)");
					listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				} else {
					Debug.Log("UnityPurchasing: OnInitialized");
					listener.OnInitialized(store, store);
				}
			});
		}

		private class LocalStore : IStoreController, IExtensionProvider, IAppleExtensions {
			private static int transactionCount;
			private IStoreListener listener;
			private ProductCollection collection;

			public LocalStore(IStoreListener listener, ProductCollection collection) {
				this.listener = listener;
				this.collection = collection;
			}

			public ProductCollection products {
				get { return collection; }
			}

			public void InitiatePurchase(string productId) {
				InitiatePurchase(collection.WithID(productId));
			}

			// The store answers half a second later: declined unless the test switched billing to paid.
			public void InitiatePurchase(Product product) {
				if (product == null) {
					Debug.Log("UnityPurchasing: InitiatePurchase of an unknown or null product ignored");
					return;
				}
				Debug.Log("UnityPurchasing: InitiatePurchase(" + product.definition.id + ")");
				Later.Call(30, () => {
					if (collection.WithID(product.definition.id) != product) {
						Debug.Log("UnityPurchasing: OnPurchaseFailed(" + product.definition.id + ", ProductUnavailable)");
						listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
					} else if (!Engine.billingPaid) {
						Debug.Log("UnityPurchasing: OnPurchaseFailed(" + product.definition.id + ", PaymentDeclined)");
						listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					} else {
						product.transactionID = "transaction-" + (++transactionCount);
						product.receipt = JsonSerializer.Serialize(new Dictionary<string, string> {
							{ "Store", StandardPurchasingModule.storeName },
							{ "TransactionID", product.transactionID },
							{ "Payload", product.definition.storeSpecificId }
						});
						Debug.Log("UnityPurchasing: ProcessPurchase(" + product.definition.id + ", " + product.transactionID + ")");
						PurchaseProcessingResult result = listener.ProcessPurchase(new PurchaseEventArgs(product));
						Debug.Log("UnityPurchasing: ProcessPurchase => " + result);
					}
				});
			}

			public T GetExtension<T>() where T : IStoreExtension {
				return this is T ? (T)(object)this : default(T);
			}

			public void RestoreTransactions(Action<bool> callback) {
				Debug.Log("UnityPurchasing: RestoreTransactions => true (nothing to restore)");
				Later.Call(1, () => callback(true));
			}
		}
	}
}
