/*
 * Plays an intro movie on one of two video targets, then hands over to the UI scene. Awake sets
 * the tk2d platform, raises background loading priority and sets Master.fromStub. Start then runs
 * a chain of steps, each scheduled through PuppetMaster.WaitToDo: start0, start1, start3,
 * finishIntroBeginLoading and finishIntroBeginLoading2. The last step loads "UI" additively,
 * announces "finishedLoading" on Master.caller and listens for "destroyStub", which destroys this
 * object.
 */
using UnityEngine;
using System.Collections;

public class StubScript : MonoBehaviour {
	public GameObject cam;
	public GameObject fmvTarget1;
	public GameObject fmvTarget2;
	private GameObject plane;
	private bool videoFinished =false;
	int finishedLoading;
	AsyncOperation async;

	public static int readiness = 0;
	
	void Awake(){
		tk2dSystem.CurrentPlatform = "1.5x";
		Application.backgroundLoadingPriority = ThreadPriority.High;
		Master.fromStub = true;
	}

	// Use this for initialization
	void Start () {
		fmvTarget1.SetActive(false);
		start0();
		Application.targetFrameRate = 60;
		Screen.showCursor = false;
	}
	
	void start0(){
		Debug.Log("start0");
		((MovieTexture)fmvTarget2.renderer.material.mainTexture).Play();
		fmvTarget2.audio.Play();
		// start1 is only reached through this scheduled call, so the numeric arguments decide how
		// long the movie runs before the handover chain starts.
		PuppetMaster.WaitToDo(new System.Action(start1), 245, ActiveState.Generic, 0, false);
	}
	
	void finishIntroBeginLoading(){
		fmvTarget1.SetActive(false);
		fmvTarget2.SetActive(false);
		videoFinished = true;
		PuppetMaster.WaitToDo(new System.Action(finishIntroBeginLoading2), 1, ActiveState.Generic, 0, true);
	}
	void finishIntroBeginLoading2(){
		Application.LoadLevelAdditive("UI");
		Master.caller.Call("finishedLoading");
		Master.caller.Listen("destroyStub", ondestroyStub);
		Master.fromStub = false;
	}

	// Update is called once per frame
	void Update () {
	}
	
	void start1(){
		// The stub's AudioListener is removed here; the UI scene loaded afterwards is left to
		// supply listening.
		Destroy(GetComponent<AudioListener>());
		try{
			// Any exception here, such as an unassigned target, is swallowed so the chain still
			// reaches start3.
			fmvTarget1.renderer.enabled = false;
		}catch{}
		PuppetMaster.WaitToDo(new System.Action(start3), 1, ActiveState.Generic, 0, true);
	}
	
	void OnPreRender(){
	}
	
	IEnumerator start2(){
		
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		async = Application.LoadLevelAdditiveAsync("UI");
		async.allowSceneActivation = false;
		
		while(async.progress < 0.88f){
			yield return null;
		}
		start0();
	}
	
	void start3(){
		Debug.Log("start3");
		finishIntroBeginLoading();
	}
	
	void ondestroyStub(){
		Destroy(this.gameObject);
	}
}
