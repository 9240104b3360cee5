// Stand-in for the app store (namespace UnityEngine.Purchasing): it lists the products it is given
// and answers every purchase unpaid. Nothing here completes one; only a test's own call to the
// listener's ProcessPurchase does.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }

	public enum PurchaseProcessingResult { Complete }

	public enum PurchaseFailureReason { PaymentDeclined }

	public class ProductDefinition
	{
		public string id;
		public ProductType type;
	}

	public class Product
	{
		public ProductDefinition definition;
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct;
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public interface IExtensionProvider
	{
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public class StandardPurchasingModule
	{
		public static StandardPurchasingModule Instance()
		{
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder
	{
		internal readonly List<Product> products = new List<Product>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module)
		{
			return new ConfigurationBuilder();
		}

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
			return this;
		}
	}

	public static class UnityPurchasing
	{
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			UnpaidStore store = new UnpaidStore(listener, builder.products);
			// Initialization completes at once and never fails in this stub, unlike Unity IAP,
			// which initializes asynchronously and can report a failure.
			listener.OnInitialized(store, store);
		}

		class UnpaidStore : IStoreController, IExtensionProvider
		{
			readonly IStoreListener listener;
			readonly List<Product> products;

			public UnpaidStore(IStoreListener listener, List<Product> products)
			{
				this.listener = listener;
				this.products = products;
			}

			public void InitiatePurchase(string productId)
			{
				Product product = products.Find(p => p.definition.id == productId);
				Console.WriteLine("Store: " + productId + " was not paid for");
				// Every purchase fails here with PaymentDeclined; the real store goes through the
				// platform's payment.
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
			}
		}
	}
}
