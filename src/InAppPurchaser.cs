using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Sells the diamond packs through the store. Only a purchase that the store completes adds
/// diamonds.
/// </summary>
public class InAppPurchaser : MonoBehaviour, IStoreListener {

	public static InAppPurchaser instance;

	/// <summary>
	/// The store's product ids, in the order of RocketManager's diamond packs.
	/// </summary>
	string[] productIds = { "preusrocket_dia1", "preusrocket_dia2" };

	private IStoreController m_storeController;

	void Awake () {
		instance = this;
	}

	void Start () {
		ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		for (int i = 0; i < productIds.Length; i++)
			builder.AddProduct (productIds [i], ProductType.Consumable);
		UnityPurchasing.Initialize (this, builder);
	}

	public void BuyProductID(string productId){
		m_storeController.InitiatePurchase (productId);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions){
		m_storeController = controller;
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e){
		int pack = System.Array.IndexOf (productIds, e.purchasedProduct.definition.id);
		GameManager.instance.ChangeDiamon (RocketManager.instance.GetBuyDimaon (pack));
		RocketManager.instance.SaveDate ();
		SoundManager.instance.PlayEffect (SoundManager.EffectKind.fx_buy);
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason){
		Debug.Log ("Purchase of " + product.definition.id + " failed: " + reason);
	}
}
