/*
 * Panel that startPayment shows once the spend-limit flag is already set. Each button hides it and
 * reports 1 to the stored payment callback, so onPaymentResult grants the pending purchase's
 * reward.
 */
using UnityEngine;
public class paymentFreeTipUI : MonoBehaviour {

	public paymentFreeTipUI(){
	}

	void OnSure(){
		UIManager.self.ShowPanel(gameObject,false);
		PaymentManagerDemo.instance.paymentSdk.callbackFunc(1);
	}
	
	void OnCancel(){
		UIManager.self.ShowPanel(gameObject,false);		
		PaymentManagerDemo.instance.paymentSdk.callbackFunc(1);
	}
	void OnClose(){
		UIManager.self.ShowPanel(gameObject,false);		
		PaymentManagerDemo.instance.paymentSdk.callbackFunc(1);
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
