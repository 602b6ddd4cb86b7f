using UnityEngine;

public class Prop: MonoBehaviour {
	public PropType type;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){

		if(other.CompareTag("Player")){//移动时候 检测
			PropManager.self.GetProp(type);

			Destroy(gameObject);
		}
	}
}
