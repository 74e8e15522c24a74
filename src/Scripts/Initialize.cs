/*
 * Runs once per app session. The first Awake shows a loading indicator for at most 5 s, copies
 * inspector options to G, instantiates the ad prefabs and sets 30 fps. SecondInit then waits until
 * G.initFinishedPrefab equals the number of prefabs, initialises AppC when not on Android, logs in
 * through TestServer, loads the cleared stage and destroys this object. Any later copy destroys
 * itself in Awake.
 */
using UnityEngine;
using System.Collections;

public class Initialize : MonoBehaviour
{
	public GameObject[] AdPrefab;
	public bool isAndroid;
	public bool isUnlockHint;
	public int clearStage;
	public GameObject indicator;
	private GameObject clone;
	private int adPrefabLength;
	
	private void Awake()
	{
		// only the first time
		if (G.initFinishedPrefab > 0) {
			Destroy(gameObject);
			return;
		}

		clone = Instantiate (indicator) as GameObject;
		Destroy (clone, 5f);

		Debug.Log ("Zenralio:2014/08/01 20:56:04:First Init");
		G.isTitleInit = true;
        G.isUnlockHint = isUnlockHint;
        G.isAndroidAd = isAndroid;
		G.initFinishedPrefab = 0;

		// instantiate all objects and prepare them
		foreach(GameObject prefab in AdPrefab) 
        	Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);

        // vSync is turned off so that targetFrameRate takes effect.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;

		Debug.Log (AdPrefab.Length);
		StartCoroutine (SecondInit ());
	}

	private IEnumerator SecondInit ()
	{
		adPrefabLength = AdPrefab.Length;
		//two routine for save data and init sound.
		while (G.initFinishedPrefab != adPrefabLength) {
			yield return null;
		}

		Debug.Log("Zenralio:2014/08/01 20:56:04:Second Init");

		if (!G.isAndroidAd) {
			if (AppC.ins != null) {
				AppC.ins.Init();
			} else {
				Debug.Log ("Zenralio:2014/08/02 18:50:08: missed init appc");
			}
		}
		if (TestServer.ins == null) {
			Debug.Log ("Zenralio:2014/08/02 18:50:27: missed init TestServer");
		}

		if(clone != null)
			Destroy (clone);
		yield return StartCoroutine (TestServer.ins.Login ());
		
		//get save data
		//clearStage...from inspector Setting
		if (clearStage > -1) {
			G.clearStage = clearStage;
		} else if (PlayerPrefs.HasKey ("stage")) {
			G.clearStage = PlayerPrefs.GetInt ("stage");
		} else {
			G.clearStage = 0;
			PlayerPrefs.SetInt ("stage",G.clearStage);
		}
		
		//Sound Change
		G.playingBGM = 0;

		Debug.Log ("Zenralio:2014/08/02 18:46:20:All Init Completed");
		
		G.isPushHintAnswer = false;

		G.isTitleInit = true;
		//destroy
		Destroy(gameObject);
	}
}
