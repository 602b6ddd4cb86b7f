/*
 * Runs the opening sequence. StartVideo creates the current role on spline and starts a timed
 * coroutine that launches the other runners, clears the intro actors, and sets the game Running
 * with its UI and music. It then lets Update glide the scene camera into the main camera.
 */
using UnityEngine;
using System.Collections;

public class StartScene : MonoBehaviour {
	
	public	GameObject	sceneCamera;
	
	public	SplineController	spline;
	
	public	SplineController	spline2;
	
	public SplineController spline3;
	
	public	GameObject	xiongDa;
	
	public	GameObject	xiongEr;
	
	public	GameObject	guangTouQiang;
	
	private	bool	tweenCamera = false;
	
	private	Vector3	camPos;
	private	Quaternion	camRot;
	
	private	float	tweenSpeed = 1.0f;
	
	// Use this for initialization
	void Start () {
	
	}
	
	public	void	StartVideo()
	{
		xiongDa = RoleManager.self.CreateRole();
		xiongDa.AddComponent<StartPlayerCtrl>();
		xiongDa.GetComponent<StartPlayerCtrl>().SetSplineRun(spline);
		StartCoroutine("XiongErStart");
		sceneCamera.SetActive(true);
	}
	
	
	/// <summary>
	/// Timing: after 0.8 s xiongEr runs spline2, or hides when roleId is 1; after 0.8 s more
	/// guangTouQiang runs spline3; after 3 s the intro actors are removed; after 3.5 s more the
	/// game is Running.
	/// </summary>
	IEnumerator XiongErStart()
	{
		yield return new WaitForSeconds(0.8f);
		if(RoleManager.self.roleId == 1)
		{
			xiongEr.SetActive(false);
		}
		else
		{
			xiongEr.GetComponent<StartPlayerCtrl>().SetSplineRun(spline2);
		}
		MusicManager.self.PlayKuaiPao();
		yield return new WaitForSeconds(0.8f);
		guangTouQiang.GetComponent<StartPlayerCtrl>().SetSplineRun(spline3);
		yield return new WaitForSeconds(3f);
		xiongEr.SetActive(false);
		Destroy(xiongDa.gameObject);
		yield return new WaitForSeconds(3.5f);
		tweenCamera = true;
		Master.gameState = GameState.Running;
		Debug.Log("<color=red>Play</color>");
		UIManager.self.ShowPanel(UIManager.self.GameRunUI,true);
		MusicManager.self.PlayBackgroundMusic();
		yield return new WaitForSeconds(1.5f);
		if(!PlayerData.self.isGuide)
		{
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(tweenCamera)
		{
			// The lerp factor grows 5% per frame until it passes 40, so the glide speeds up.
			if(tweenSpeed < 40)
			{
				tweenSpeed *= 1.05f;
			}
			camPos = sceneCamera.transform.position;
			sceneCamera.transform.position = Vector3.Lerp(camPos,Camera.mainCamera.transform.position,Time.deltaTime*tweenSpeed);
			camRot = sceneCamera.transform.rotation;
			sceneCamera.transform.rotation = Quaternion.Lerp(camRot,Camera.mainCamera.transform.rotation,Time.deltaTime*tweenSpeed);
			// Within 2 units of the main camera the scene camera is switched off, ending the
			// glide.
			if(Vector3.Distance(sceneCamera.transform.position,Camera.mainCamera.transform.position) < 2)
			{
				sceneCamera.SetActive(false);
				tweenCamera = false;
			}
		}
	}
}
