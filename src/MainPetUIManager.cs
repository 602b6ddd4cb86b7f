/*
 * Singleton that turns a mouse click, or the start of the first touch, into a raycast from the
 * NGUI camera. Hitting an object tagged PetEgg stores its parent's numeric name as JieYingUI.id
 * and asks PetUI to show the detail panel.
 */
using UnityEngine;

public class MainPetUIManager : MonoBehaviour {

	public static MainPetUIManager self;
	public GameObject Jieying;
	public GameObject petPanel;
	public GameObject MainUIPanel;

	private Ray ray;
	private RaycastHit hit;

	// Use this for initialization
	void Start () {
		self = this;
	}
	
	public void ShowPanel(GameObject panel){
		panel.SetActive(true);
	}
	
	public void HidePanel(GameObject panel){
		panel.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			HitTest(Input.mousePosition);
		}
		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase==TouchPhase.Began){
				HitTest(Input.GetTouch(0).position);
			}
		}
	}

	void HitTest(Vector3 screenPos){
		ray = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("NGUI")).ScreenPointToRay(screenPos);
		if(Physics.Raycast(ray,out hit)){
			if(hit.transform.CompareTag("PetEgg")){
				// int.Parse requires the parent's name to be a plain integer id.
				JieYingUI.id = int.Parse(hit.transform.parent.name);
				Debug.Log(JieYingUI.id);
				if(PetUI.self)PetUI.self.showJianYingPanel();
			}
		}
	}
}
