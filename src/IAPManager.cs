using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener {

	public static IAPManager Instance { get; set; }

	IStoreController controller;

	void Awake(){
		Instance = this;
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct("premium_version", ProductType.NonConsumable);
		UnityPurchasing.Initialize(this, builder);
	}

	public bool IsPurchased(string id){
		return controller != null && controller.products.WithID(id).hasReceipt;
	}

	public string GetPremiumPrice(){
		return controller == null ? string.Empty : controller.products.WithID("premium_version").metadata.localizedPriceString;
	}

	public void BuyProductById(string id){
		if(controller != null){
			controller.InitiatePurchase(id);
		}
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions){
		this.controller = controller;
	}

	public void OnInitializeFailed(InitializationFailureReason error){
		Debug.LogError("Store initialization failed: "+error);
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e){
		return ReceiptValidationCheck.Instance.ProcessPurchase(e);
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason){
		Debug.Log("Purchase failed: "+reason);
	}
}
