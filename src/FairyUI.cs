/*
 * Drives the pet carousel. Each pet index has a silhouette in FairyManager.jianyingPets and, once
 * hatched, a model loaded over the network into FairyManager.pets. petsList holds the indices in
 * left-to-right display order. next and last move the selection with wraparound; when the
 * selection is at an end slot, they move the far-end silhouette and model to the other side.
 * PetModels then slides the row by DeltaMove, and updatePetInfo rebuilds the name, skill text and
 * buttons from the selected PetEggNode.
 */
using System;
using UnityEngine;

public class FairyUI : MonoBehaviour
{
	public static FairyUI self;

	public GameObject petPanel;

	public GameObject coinGroup;

	public GameObject diamondGroup;

	public UILabel skillLabel1;

	public GameObject coinPrice;

	public GameObject diamondPrice;

	public UILabel nameLabel;

	public GameObject ShowPetBtn;

	public GameObject hideBtn;

	public GameObject showBtn;

	public GameObject nextBtn;

	public GameObject lastBtn;

	public Transform petParentTrans;

	/// <summary>
	/// These arrays refer to FairyManager's own arrays, so writes through them change
	/// FairyManager's data.
	/// </summary>
	private Transform[] pets;

	private Transform[] jianyingPets;

	private int curSelectPet;

	private PetInfo curPetInfo;

	private PetEggManager petEggManager;

	/// <summary>
	/// Holds pet indices in display order, with entry 0 the leftmost slot; next and last rotate
	/// this list.
	/// </summary>
	public System.Collections.Generic.List<int> petsList;

	public Vector3[] petPos;

	public Vector3[] petScale;

	/// <summary>
	/// Sets the horizontal spacing between carousel slots; PetModels uses the same value to slide
	/// the row.
	/// </summary>
	public int DeltaMove;

	private void OnEnable()
	{
		petEggManager = PetEggManager.GetInstance();
		self = this;
		pets = FairyManager.self.pets;
		jianyingPets = FairyManager.self.jianyingPets;
		petParentTrans.gameObject.SetActive(true);
		petsList.Clear();
		int petCount = FairyManager.self.pets.Length;
		for (int i = 0; i < petCount; i++)
		{
			// Silhouette i is placed at x = i * DeltaMove, so with DeltaMove 300 index 2 sits at
			// 600.
			FairyManager.self.jianyingPets[i].localPosition = new Vector3(i * DeltaMove, FairyManager.self.jianyingPets[i].localPosition.y, FairyManager.self.jianyingPets[i].localPosition.z);
			petsList.Add(i);
		}
		curSelectPet = FairyManager.self.getCurPet();
		CheckPet(curSelectPet);
		// petInfos needs an entry for every index that getCurPet can return.
		curPetInfo = FairyManager.self.petInfos[curSelectPet];
		updatePetInfo();
	}

	private void OnDisable()
	{
		// Destroyed models compare equal to null under Unity's object equality, so CheckPet loads
		// them again on the next enable. Silhouettes lose their texture, which is the condition
		// CheckPet tests before loading it again.
		int petCount = FairyManager.self.pets.Length;
		for (int i = 0; i < petCount; i++)
		{
			if (FairyManager.self.pets[i] != null)
			{
				UnityEngine.Object.Destroy(FairyManager.self.pets[i].gameObject);
			}
			FairyManager.self.jianyingPets[i].renderer.enabled = false;
			FairyManager.self.jianyingPets[i].renderer.material.mainTexture = null;
		}
	}

	private void OnGetModel(string modelId, GameObject model)
	{
		string[] parts = modelId.Split('_');
		// The pet number is the last character of the text before the first underscore; a digit
		// from 1 to 9 maps to index 0 to 8.
		int petNumber = int.Parse(parts[0].Substring(parts[0].Length - 1, 1));
		model.transform.parent = petParentTrans;
		// A model that arrives after the carousel has turned past its slot stands where its silhouette stands now.
		model.transform.localPosition = new Vector3(FairyManager.self.jianyingPets[petNumber - 1].localPosition.x, -24f, 211f);
		model.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		model.transform.localScale = Vector3.one;
		FairyControl.self.ChangeLayer(model.transform, "Pet");
		FairyManager.self.pets[petNumber - 1] = model.transform;
	}

	private void CheckPet(int petId)
	{
		// Pet egg keys are 1-based strings, so index petId is looked up as petId + 1.
		PetEggNode petEgg = petEggManager.GetPetEgg(string.Empty + (petId + 1));
		if (petEgg.is2Hatched == 1)
		{
			if (FairyManager.self.pets[petId] == null)
			{
				// Each load gets its own new GameObject carrying a NetLoader, and OnGetModel
				// receives the result.
				new GameObject().AddComponent<NetLoader>().getModel(petEgg.petModelId, petEgg.petVersion, OnGetModel);
			}
		}
		else if (FairyManager.self.jianyingPets[petId].renderer.material.mainTexture == null)
		{
			FairyManager.self.jianyingPets[petId].renderer.enabled = true;
			// An unhatched pet shows its silhouette texture from Resources; the texture is loaded
			// only when none is set yet.
			FairyManager.self.jianyingPets[petId].renderer.material.mainTexture = (Texture)Resources.Load("PetEggs/petjianying" + (petId + 1));
		}
	}

	public void OnClose()
	{
		petParentTrans.gameObject.SetActive(false);
		UIManager.self.ShowPanel(UIManager.self.FairyInfoUI, false);
	}

	private void OnPet()
	{
		UIManager.self.ShowPanel(UIManager.self.FairyInfoUI, false);
		UIManager.self.ShowPanel(UIManager.self.NewPetUI, true);
		// NewPetUI receives the 1-based page id; with DontRequireReceiver, a missing handler
		// raises no error.
		UIManager.self.NewPetUI.SendMessage("showPageById", curSelectPet + 1, SendMessageOptions.DontRequireReceiver);
	}

	public void onShowClick()
	{
		PetEggNode petEgg = petEggManager.GetPetEgg(string.Empty + (curSelectPet + 1));
		// Showing requires a pet level of at least 1; otherwise an alert is shown and nothing
		// changes.
		if (petEgg.level < 1)
		{
			UIManager.self.showAlertTip("需要宠物升到2级!");
			return;
		}
		for (int i = 0; i < pets.Length; i++)
		{
			FairyManager.self.setPetVisible(i, false);
		}
		FairyManager.self.setPetVisible(curSelectPet, true);
		RoleUI.self.OnChangePetVisible();
		updatePetInfo();
	}

	public void onHideClick()
	{
		FairyManager.self.setPetVisible(curSelectPet, false);
		RoleUI.self.OnChangePetVisible();
		updatePetInfo();
	}

	public void onBuyClick()
	{
		// Pet index 4 pays with product 807, and every other index with 808.
		PaymentManagerDemo.instance.onPayEquips((curSelectPet != 4) ? 808 : 807);
	}

	public void onBuyPetSuccess(int id)
	{
		FairyManager.self.unLockPet(id);
		updatePetInfo();
	}

	private void updatePetInfo()
	{
		nameLabel.text = petEggManager.GetPetEgg(curSelectPet + 1 + string.Empty).name;
		string defendText = string.Empty;
		string reviveText = string.Empty;
		string goldText = string.Empty;
		string scoreText = string.Empty;
		PetEggNode petEgg = petEggManager.GetPetEgg(curSelectPet + 1 + string.Empty);
		defendText = ((petEgg.defend != 0) ? "抵挡一次受伤\n" : string.Empty);
		reviveText = ((petEgg.revive != 0) ? "免费复活一次\n" : string.Empty);
		// Gold and score bonuses add the pet level to the base value, so gold 5 at level 2 shows
		// 7%.
		goldText = ((petEgg.gold != 0) ? ("金币加成" + (petEgg.gold + petEgg.level) + "%\n") : string.Empty);
		scoreText = ((petEgg.score != 0) ? ("积分加成" + (petEgg.score + petEgg.level) + "%") : string.Empty);
		skillLabel1.text = defendText + reviveText + goldText + scoreText;
		// Hatched pets get the show or hide button according to stored visibility; unhatched pets
		// get ShowPetBtn instead.
		if (petEggManager.GetPetEgg(string.Empty + (curSelectPet + 1)).is2Hatched == 1)
		{
			bool active = FairyManager.self.getPetVisible(curSelectPet);
			showBtn.SetActive(!active);
			hideBtn.SetActive(active);
			ShowPetBtn.SetActive(false);
		}
		else
		{
			hideBtn.SetActive(false);
			showBtn.SetActive(false);
			ShowPetBtn.SetActive(true);
		}
		// Here the selection is saved only for owned pets.
		if (FairyManager.self.isHasPet(curSelectPet))
		{
			FairyManager.self.saveCurPet(curSelectPet);
		}
	}

	private void changePet()
	{
	}

	public void last()
	{
		if (pets == null || pets.Length == 0 || petsList == null || petsList.Count == 0)
		{
			return;
		}
		int targetPet;
		// The selection moves one step left and wraps from 0 to the last index.
		if (curSelectPet <= 0)
		{
			targetPet = pets.Length - 1;
		}
		else
		{
			targetPet = curSelectPet - 1;
		}
		CheckPet(targetPet);
		// At the leftmost displayed slot, the rightmost entry is brought to the front. Its
		// silhouette goes one DeltaMove left of the current first, and a loaded hatched model
		// shifts left by the whole row width. With 5 pets, DeltaMove 300 and list 0..4, pressing
		// last at 0 puts 4's silhouette at -300, moves its model 1500 left, and the list becomes
		// 4,0,1,2,3.
		if (curSelectPet == petsList[0])
		{
			int firstPet = petsList[0];
			int lastPet = petsList[petsList.Count - 1];
			if (petEggManager.GetPetEgg(string.Empty + (lastPet + 1)).is2Hatched == 1 && pets[lastPet] != null)
			{
				pets[lastPet].transform.localPosition = new Vector3(pets[lastPet].transform.localPosition.x - DeltaMove * pets.Length, pets[lastPet].transform.localPosition.y, pets[lastPet].transform.localPosition.z);
			}
			jianyingPets[lastPet].transform.localPosition = new Vector3(jianyingPets[firstPet].transform.localPosition.x - DeltaMove, jianyingPets[lastPet].transform.localPosition.y, jianyingPets[lastPet].transform.localPosition.z);
			petsList.Insert(0, lastPet);
			petsList.RemoveAt(petsList.Count - 1);
		}
		curSelectPet = targetPet;
		FairyManager.self.saveCurPet(curSelectPet);
		PetModels.self.Last();
		updatePetInfo();
	}

	public void next()
	{
		if (pets == null || pets.Length == 0 || petsList == null || petsList.Count == 0)
		{
			return;
		}
		int targetPet;
		// The selection moves one step right and wraps from the last index to 0.
		if (curSelectPet >= pets.Length - 1)
		{
			targetPet = 0;
		}
		else
		{
			targetPet = curSelectPet + 1;
		}
		CheckPet(targetPet);
		// This mirrors last. With 5 pets at 300 and list 0..4, pressing next at 4 puts 0's
		// silhouette at 1200 + 300 = 1500, shifts its model 1500 right, and the list becomes
		// 1,2,3,4,0.
		if (curSelectPet == petsList[petsList.Count - 1])
		{
			int firstPet = petsList[0];
			int lastPet = petsList[petsList.Count - 1];
			if (petEggManager.GetPetEgg(string.Empty + (firstPet + 1)).is2Hatched == 1 && pets[firstPet] != null)
			{
				pets[firstPet].transform.localPosition = new Vector3(pets[firstPet].transform.localPosition.x + DeltaMove * pets.Length, pets[firstPet].transform.localPosition.y, pets[firstPet].transform.localPosition.z);
			}
			jianyingPets[firstPet].transform.localPosition = new Vector3(jianyingPets[lastPet].transform.localPosition.x + DeltaMove, jianyingPets[firstPet].transform.localPosition.y, jianyingPets[firstPet].transform.localPosition.z);
			petsList.Add(petsList[0]);
			petsList.RemoveAt(0);
		}
		curSelectPet = targetPet;
		FairyManager.self.saveCurPet(curSelectPet);
		PetModels.self.Next();
		updatePetInfo();
	}

	private void Awake()
	{
	}
}
