/*
 * Runs a store purchase and reports its result through two delegate lists. The handler subscribes
 * just before each purchase, unsubscribes when the flow finishes, and then runs onSuccess or
 * onFail.
 */
using UnityEngine;
using System.Collections.Generic;

public class MnPurchase : Singleton<MnPurchase>
{
	public List<EventDelegate> onSuccess = new List<EventDelegate>();
	public List<EventDelegate> onFail = new List<EventDelegate>();

	new void Awake()
	{
		base.Awake();
		UM_InAppPurchaseManager.instance.Init();
	}

	public void PurchaseItem(string product)
	{
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += OnPurchaseFlowFinishedAction;
		UM_InAppPurchaseManager.instance.Purchase(product);
	}

	void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
	{
		// Unsubscribing first keeps a finished purchase from triggering this handler again on
		// later flows.
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;

		if (result.isSuccess) {
			Debug.Log ("Product " + result.product.id + " purchase Success");
			EventDelegate.Execute(onSuccess);
		} else {
			Debug.Log ("Product " + result.product.id + " purchase Failed");
			EventDelegate.Execute(onFail);
		}
	}
}
