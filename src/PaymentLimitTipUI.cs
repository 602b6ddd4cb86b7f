/*
 * Show writes the SDK's limitPrice into the label and opens the panel when the spend cap is
 * reached. Each of the confirm, cancel and close handlers hides it and reports 1 to the callback
 * stored by the last startPayment.
 */
using UnityEngine;
public class PaymentLimitTipUI : MonoBehaviour {

	public UILabel tipLabel; 
	public PaymentLimitTipUI(){
	}

	public void Show(){
		tipLabel.text = PaymentManagerDemo.instance.paymentSdk.limitPrice +string.Empty;
		UIManager.self.ShowPanel(gameObject,true);
	}

	void OnSure(){
		UIManager.self.ShowPanel(gameObject,false);
		// Result 1 equals PaymentResultCode.PAYMENT_SUCCESS, so onPaymentResult grants the reward
		// for the SDK's current charge index.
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
