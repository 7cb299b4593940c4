using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Purchasing.Security;

/// <summary>
/// Instance points to whichever object ran Awake last.
/// </summary>
public class ReceiptValidationCheck : MonoBehaviour {

	public static ReceiptValidationCheck Instance { get; set; }

	void Awake(){
		Instance = this;
	}

	//This function validates the purchase receipt locally and logs its contents.

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e){
		bool validPurchase = true; // Presume valid for platforms with no R.V.

		// The validator checks receipts against the store data and this app's bundle identifier.
		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), Application.identifier);
		
		// On Google Play, result has a single product ID.
		// On Apple stores, receipts contain multiple products.
		try {
			var result = validator.Validate(e.purchasedProduct.receipt);
			
			// For informational purposes, we list the receipt(s)
			Debug.Log("Receipt is valid. Contents:");
			// Apple receipts can list several products, so each one is logged.
			foreach (IPurchaseReceipt productReceipt in result) {
				Debug.Log(productReceipt.productID);
				Debug.Log(productReceipt.purchaseDate);
				Debug.Log(productReceipt.transactionID);
			}
		} catch (IAPSecurityException) {
			// The validator throws IAPSecurityException for a receipt that fails its checks.
			Debug.Log("Invalid receipt, not unlocking content");
			
			validPurchase = false;
		}
		
		return PurchaseProcessingResult.Complete;
	}


}
