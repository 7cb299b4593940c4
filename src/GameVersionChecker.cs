/*
 * Rewires its Button every frame depending on whether the premium product is owned. Without it,
 * clicks show a buy prompt with the current price. With it, clicks raise EventIfPremium, and a
 * BUY_BUTTON hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Events;

public class GameVersionChecker : MonoBehaviour 
{
	public UnityEvent EventIfPremium;
	public NeedsPremiumType Type;

	void Update () {
		updateInfo();
	}

	void updateInfo(){
		Button btn = GetComponent<Button>();
		// Clearing first keeps the per-frame rewiring from stacking duplicate handlers.
		btn.onClick.RemoveAllListeners();
		if(!IAPManager.Instance.IsPurchased("premium_version")){
			btn.onClick.AddListener(onClick_NoPremium);
		}else{
			if(Type == NeedsPremiumType.BUY_BUTTON){
				gameObject.SetActive(false);
			}
			btn.onClick.AddListener(onClick_Premium);
		}
	}

	void onClick_Premium(){
		EventIfPremium.Invoke();
	}

	void onClick_NoPremium(){
		MessageBox.Instance.ShowBuyMsg("You need premium to use this feature!","Buy premium for "+IAPManager.Instance.GetPremiumPrice(),"premium_version");
	}
}
