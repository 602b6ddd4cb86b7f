/*
 * Confirmation panel for buying a role. Show stores the role id and opens the panel, confirm
 * forwards 900 + roleId to onPayEquips before hiding it, and cancel or close only hide it.
 */
using UnityEngine;
public class PaymentTipUI : MonoBehaviour {
	public delegate void TipUICallback();

	private TipUICallback callback;
	private int roleId;
	void Start() {
	}

	void Update() {

	}


	public void Show(int _roleId) {
		roleId = _roleId;
		UIManager.self.ShowPanel(gameObject, true);
	}

	void OnSure() {
		PaymentManagerDemo.instance .onPayEquips(900+roleId);
		UIManager.self.ShowPanel(gameObject, false);
	}

	void OnCancel() {
		UIManager.self.ShowPanel(gameObject, false);
	}
	void OnClose() {
		UIManager.self.ShowPanel(gameObject, false);
	}
}
