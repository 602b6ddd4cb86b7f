/*
 * Fills the egg detail panel on every enable for the egg whose id is in the static id field. A
 * collected egg shows its own image, the Sure button and its bonus lines. An uncollected egg shows
 * a placeholder image, the GoCollect button and a red hint. Close hides the panel through
 * MainPetUIManager, and GoCollect opens the shop and the new-pet panel.
 */
using UnityEngine;

public class JieYingUI : MonoBehaviour {

	public static JieYingUI self;

	/// <summary>
	/// MainPetUIManager.HitTest writes the tapped egg's id here, and OnEnable looks the egg up
	/// using it as a string key.
	/// </summary>
	public static int id = 1;
	// Use this for initialization
	void Start () {
		// self is assigned in Start, so it stays null until the object has been active for its
		// first frame.
		self = this;
	}

	void Sures(){
		gameObject.SetActive(false);
	}


	void OnEnable(){
		transform.FindChild("Name").GetComponent<UILabel>().text = PetEggManager.GetInstance().GetPetEgg(id+"").name;
		if(PetEggManager.GetInstance().GetPetEgg(id+"").isCollected == 1){
			if(transform.FindChild("Plane").gameObject.activeSelf == false){
				transform.FindChild("Plane").gameObject.SetActive(true);
			}
			// The image path is built from the id, so egg 3 loads PetEggs/petjianying3.
			transform.FindChild("Plane").renderer.material.mainTexture = (Texture)Resources.Load("PetEggs/petjianying"+id);
			transform.FindChild("GoCollect").gameObject.SetActive(false);
			transform.FindChild("Sure").gameObject.SetActive(true);
			SetCollectedEggProperties(PetEggManager.GetInstance().GetPetEgg(id+""));
		}else{
			if(transform.FindChild("Plane").gameObject.activeSelf == false){
				transform.FindChild("Plane").gameObject.SetActive(true);
			}
			transform.FindChild("Plane").renderer.material.mainTexture = (Texture)Resources.Load("PetEggs/wenhaodan");
			transform.FindChild("GoCollect").gameObject.SetActive(true);
			transform.FindChild("Sure").gameObject.SetActive(false);
			SetWenEggProperties();
		}
		transform.FindChild("role").GetComponent<UISprite>().depth = 2;
		transform.FindChild("role").GetComponent<UISprite>().MakePixelPerfect();
	}

	private void SetCollectedEggProperties(PetEggNode petEgg){
		// The label is rewritten from scratch, with a line added only for each nonzero bonus.
		transform.FindChild("PropertyLabel").GetComponent<UILabel>().text = "属性\n";
		transform.FindChild("PropertyLabel").GetComponent<UILabel>().color = new Vector4(1,1,1,1);
		if(petEgg.defend!=0){
			transform.FindChild("PropertyLabel").GetComponent<UILabel>().text += "抵挡受伤一次\n";
		}
		if(petEgg.revive!=0){
			transform.FindChild("PropertyLabel").GetComponent<UILabel>().text += "免费复活一次\n";
		}
		if(petEgg.gold!=0){
			transform.FindChild("PropertyLabel").GetComponent<UILabel>().text += "金币加成: "+petEgg.gold+"%\n";
		}
		if(petEgg.score!=0){
			transform.FindChild("PropertyLabel").GetComponent<UILabel>().text += "积分加成: "+petEgg.score+"%\n";
		}
		transform.FindChild("PropertyLabel").GetComponent<UILabel>().text += "未孵化\n";
		// The remaining honey is hatchHoney minus hatchHoneyUsed, so values of 10 and 3 show 7.
		transform.FindChild("PropertyLabel").GetComponent<UILabel>().text += "孵化需要"+(petEgg.hatchHoney - petEgg.hatchHoneyUsed)+"个蜂蜜";
	}
	
	private void SetWenEggProperties(){
		transform.FindChild("PropertyLabel").GetComponent<UILabel>().text = "未收集\n\n";
		transform.FindChild("PropertyLabel").GetComponent<UILabel>().text += "在游戏中收集宝箱有几率获得宠物蛋。";
		transform.FindChild("PropertyLabel").GetComponent<UILabel>().color = new Vector4(1,0,0,1);
	}

	private void Close(){
		MainPetUIManager.self.HidePanel(gameObject);
	}
	private void Sure(){
		Close();
	}
	private void GoCollect(){
		if(UIManager.self.MainUI != null){
			// DontRequireReceiver avoids an error when nothing on MainUI handles OnShop.
			UIManager.self.MainUI.SendMessage("OnShop", SendMessageOptions.DontRequireReceiver);
		}
		UIManager.self.ShowPanel(UIManager.self.NewPetUI,false);
	}
}
