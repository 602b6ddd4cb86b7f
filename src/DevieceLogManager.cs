/*
 * A lazily created singleton that logs device details and spawns a GameObject carrying a NetLoader
 * to send a numbered step log, but only inside a fixed calendar window.
 */
using UnityEngine;

public class DevieceLogManager  {

	public DevieceLogManager(){
		
	}
	private static DevieceLogManager _instance = null;
	public void  sendStepLog(int step){

		// Returns unless the current year and month match the hardcoded values, so outside that
		// window no log object is created.
		if(System.DateTime.Now.Year != 2014 || System.DateTime.Now.Month != 4){
			return;
		}
		Debug.Log("sendStepLog:" + step + "|" + SystemInfo.deviceUniqueIdentifier.ToString() + "|" + SystemInfo.deviceModel  + "|" + SystemInfo.systemMemorySize + "M");
		GameObject logObj = new GameObject();
		logObj.name = "sendLogObj" + step;

		NetLoader loader =  logObj.AddComponent<NetLoader> ();
		loader.startSendLog(step);

	}



	public static DevieceLogManager instance {
		get {
			if(_instance == null) {
				_instance = new DevieceLogManager(); 
			}
			return _instance;
		}
	}

	
}
