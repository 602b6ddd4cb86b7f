/*
 * Payment confirmation dialog. Show sets the tip text and opens the panel; OnSure closes it and
 * tells the payment SDK to go ahead; OnClose only closes it.
 */
using UnityEngine;

public class PaymentConfirmUI : MonoBehaviour {
	public UILabel tipLabel;
	public void Show(string tip)
	{
		tipLabel.text=tip;
		UIManager.self.ShowPanel(gameObject,true);
	}
	
	
	public void OnSure()
	{
		UIManager.self.ShowPanel(gameObject,false);
		PaymentManagerDemo.instance.paymentSdk.StartPaymentAfterConfirm();
	}
	
	public void OnClose()
	{
		UIManager.self.ShowPanel(gameObject,false);
	}
	
	
	
}
