// Stand-in for Unity IAP's configuration types: ProductType, ProductDefinition, IDs, IPurchasingModule, StandardPurchasingModule, ConfigurationBuilder.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Purchasing {

	public enum ProductType {
		Consumable,
		NonConsumable,
		Subscription
	}

	public class ProductDefinition {
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }
		public ProductType type { get; private set; }

		public ProductDefinition(string id, string storeSpecificId, ProductType type) {
			this.id = id;
			this.storeSpecificId = storeSpecificId;
			this.type = type;
		}
	}

	// Store name => store-specific product id.
	public class IDs : IEnumerable<KeyValuePair<string, string>> {
		private Dictionary<string, string> ids = new Dictionary<string, string>();

		public void Add(string id, params string[] stores) {
			foreach (string store in stores) {
				ids[store] = id;
			}
		}

		internal string forStore(string store) {
			string id;
			return ids.TryGetValue(store, out id) ? id : null;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() {
			return ids.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}

	public interface IPurchasingModule {
	}

	public class StandardPurchasingModule : IPurchasingModule {
		private static StandardPurchasingModule instance;

		public static StandardPurchasingModule Instance() {
			if (instance == null) {
				instance = new StandardPurchasingModule();
			}
			return instance;
		}

		// The store this device talks to, as named in IDs and the catalogue.
		internal static string storeName {
			get {
				switch (Application.platform) {
				case RuntimePlatform.IPhonePlayer:
				case RuntimePlatform.OSXPlayer:
					return "AppleAppStore";
				case RuntimePlatform.Android:
					return "GooglePlay";
				default:
					return "fake";
				}
			}
		}
	}

	public class ConfigurationBuilder {
		internal List<ProductDefinition> products = new List<ProductDefinition>();

		public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) {
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type) {
			return AddProduct(id, type, null);
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs) {
			string storeId = storeIDs == null ? null : storeIDs.forStore(StandardPurchasingModule.storeName);
			products.RemoveAll(p => p.id == id);
			products.Add(new ProductDefinition(id, storeId ?? id, type));
			return this;
		}
	}
}
