/*
 * Recycles GameObjects by name. The static instantiate overloads pop a parked instance from a
 * per-name stack and reactivate it, or create a new one from Resources or from a prefab. pool()
 * parks an instance by disabling its behaviours, renderers and colliders and pushing it back onto
 * its stack. Live objects sit under "GameIstantiated" and parked ones under "Pool", and both roots
 * survive scene loads. The static preloading flag is set only around creation so that Awake can
 * read it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pooled : MonoBehaviour {
	[System.NonSerialized]
	public bool pooled = false;
	private bool isComplex = false;
	private Renderer rendr;
	private Collider collidr;
	private Renderer[] renderers;
	private Collider[] colliders;
	private Behaviour[] behaviours;
	private string nameTag = string.Empty;

	private bool delayUnpool = false;

	[System.NonSerialized]
	public bool preloaded = false;
	private static Transform _poolGameObject;
	public static Transform gameIstantiated{
		get{
			if(_poolGameObject==null){
				_poolGameObject = new GameObject().transform;
				_poolGameObject.name = "GameIstantiated";
				DontDestroyOnLoad(_poolGameObject.gameObject);
			}
			return _poolGameObject;
		}
	}

	private static Transform _poolGameObjectInactive;
	private static Transform poolGameObjectInactive{
		get{
			if(_poolGameObjectInactive==null){
				_poolGameObjectInactive = new GameObject().transform;
				_poolGameObjectInactive.name = "Pool";
				DontDestroyOnLoad(_poolGameObjectInactive.gameObject);
			}
			return _poolGameObjectInactive;
		}
	}

	static Dictionary<string,Stack<GameObject>> cache = new Dictionary<string, Stack<GameObject>>();

	static bool preloading = false;
	public static GameObject instantiate(string name, Vector3 pos){
		// Awake runs inside Instantiate and copies this flag, so objects created here during
		// gameplay are marked preloaded and return to the pool on "endGameplay" instead of being
		// destroyed.
		preloading = GameMaster.inGameplayNow;
		GameObject ret = null;
		Stack<GameObject> pool;
		// The key doubles as the Resources path, and a missing key gets an empty stack so a later
		// pool() has somewhere to push.
		if(cache.TryGetValue(name,out pool)){
			if(pool.Count>0){
				ret = pool.Pop();
			}

		}else{
			cache[name] = new Stack<GameObject>();
		}
		// Unity's null check also treats a popped object that has since been destroyed as missing,
		// so a new one is created.
		if(!ret){
			ret = Instantiate(Resources.Load(name)) as GameObject;
			ret.transform.position = pos;
			// This runs after Awake but before Start, so Start sees a non-empty tag and keeps it.
			ret.GetComponent<Pooled>().nameTag = name;
		}else{
			ret.transform.position = pos;
			ret.GetComponent<Pooled>().unpool();
		}
		ret.transform.parent = gameIstantiated;
		preloading = false;
		return ret;
	}
	public static GameObject instantiate(string name){
		return instantiate(name,new Vector3(-1000,-1000,-1000));
	}

	public static GameObject instantiate(GameObject original, Vector3 pos){
		preloading = GameMaster.inGameplayNow;
		GameObject ret = null;
		Stack<GameObject> pool;
		// The stack is keyed by the original's name, and nameTag stores that name, so each clone
		// returns to the original's stack.
		string n = original.name;
		if(cache.TryGetValue(n,out pool)){
			if(pool.Count>0){
				ret = pool.Pop();
			}
			
		}else{
			cache[n] = new Stack<GameObject>();
		}
		if(!ret){
			ret = Instantiate(original) as GameObject;
			ret.transform.position = pos;
			ret.GetComponent<Pooled>().nameTag = n;
		}else{
			ret.transform.position = pos;
			ret.GetComponent<Pooled>().unpool();
		}
		ret.transform.parent = gameIstantiated;
		preloading = false;
		return ret;
	}

	public static GameObject instantiate(GameObject original){
		return instantiate(original,new Vector3(-1000,-1000,-1000));
	}

	/// <summary>
	/// Components are cached once. With at most one renderer and one collider they go into single
	/// fields; otherwise the arrays are kept, e.g. 2 renderers and 1 collider set isComplex.
	/// </summary>
	private void Awake(){
		preloaded = preloading;
		behaviours = GetComponentsInChildren<Behaviour>();
		renderers = GetComponentsInChildren<Renderer>();
		colliders = GetComponentsInChildren<Collider>();
		if(renderers.Length>1 || colliders.Length>1){
			isComplex = true;
		}else{
			if(renderers.Length==1){
				rendr = renderers[0];
			}
			if(colliders.Length==1){
				collidr = colliders[0];
			}
			renderers = null;
			colliders = null;
		}
		if(preloaded){
			Master.caller.Listen("endGameplay",poolPreload);
			DontDestroyOnLoad(gameObject);
		}else if(GameMaster.inGameplayNow){

			Master.caller.Listen("endGameplay",destroyMe);

		}
		gameObject.SendMessage("init",SendMessageOptions.DontRequireReceiver);
	}

	void poolPreload(){
		pool();
	}

	/// <summary>
	/// An object not created through these methods, such as one placed in a scene, falls back to
	/// its own name and gets a stack.
	/// </summary>
	void Start(){
		if(nameTag==string.Empty){
			nameTag = name;
			if(!cache.ContainsKey(nameTag)){
				cache[name] = new Stack<GameObject>();
			}
		}
	}

	void destroyMe(){
		Master.caller.CancelListen("endGameplay",destroyMe);
		Destroy(gameObject);
	}

	/// <summary>
	/// Completes an unpool that happened while the object was inactive.
	/// </summary>
	void OnEnable(){
		if(delayUnpool){
			delayUnpool = false;
			gameObject.SendMessage("similiInit",SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Removes whichever handler the preloaded flag selects in Awake.
	/// </summary>
	void OnDestroy(){
		if(preloaded){
			Master.caller.CancelListen("endGameplay",poolPreload);
		}else{
			Master.caller.CancelListen("endGameplay",destroyMe);
		}
	}

	public static void preload(string name){
		preloading = true;
		GameObject o = Instantiate(Resources.Load(name)) as GameObject;
		Pooled ret = o.GetComponent<Pooled>();
		ret.nameTag = name;
		if(!cache.ContainsKey(name)){
			cache[name] = new Stack<GameObject>();
		}
		ret.pool();
		preloading = false;
	}

	/// <summary>
	/// Does nothing once the name has a stack, so a repeat call, or any earlier instantiate of that
	/// name, creates nothing.
	/// </summary>
	public static void preload(string name,int number){
		if(cache.ContainsKey(name)){
			return;
		}
		while((number--)>0){
			preload(name);
		}
	}

	public void pool(){
		// This guard stops a double pool from pushing the same object twice.
		if(pooled){
			return;
		}
		transform.parent = poolGameObjectInactive;
		SendMessage("PoolMe",SendMessageOptions.DontRequireReceiver);
		pooled = true;
		gameObject.transform.position = new Vector3(-1000,-1000,-1000);
		cache[nameTag].Push(gameObject);
		int i = behaviours.Length;
		// An exception stops disabling the remaining behaviours and is logged; renderers and
		// colliders are still disabled.
		try{
			while((i--)>0){
				behaviours[i].enabled = false;
			}
		}catch(System.Exception e){
			Debug.LogError(name + "> " + e);
		}
		if(isComplex){
			i = renderers.Length;
			while((i--)>0){
				renderers[i].enabled = false;
			}
			i = colliders.Length;
			while((i--)>0){
				colliders[i].enabled = false;
			}
		}else{
			if(rendr){
				rendr.enabled = false;
			}
			if(collidr){
				collidr.enabled = false;
			}
		}
	}

	public void unpool(){
		if(!pooled){
			return;
		}
		pooled = false;
		int i = behaviours.Length;
		while((i--)>0){
			behaviours[i].enabled = true;
		}
		if(isComplex){
			i = renderers.Length;
			while((i--)>0){
				renderers[i].enabled = true;
			}
			i = colliders.Length;
			while((i--)>0){
				colliders[i].enabled = true;
			}
		}else{
			if(rendr){
				rendr.enabled = true;
			}
			if(collidr){
				collidr.enabled = true;
			}
		}
		// "similiInit" is sent now if the object is active; otherwise delayUnpool defers it to
		// OnEnable.
		if(gameObject.activeInHierarchy){
			gameObject.SendMessage("similiInit",SendMessageOptions.DontRequireReceiver);
		}else{
			delayUnpool = true;
		}
	}
	/// <summary>
	/// Re-collects the three arrays. pool and unpool always iterate behaviours, and use the
	/// renderer and collider arrays only when isComplex is set.
	/// </summary>
	public void updateContent(){
		behaviours = GetComponentsInChildren<Behaviour>();
		renderers = GetComponentsInChildren<Renderer>();
		colliders = GetComponentsInChildren<Collider>();
	}
}
