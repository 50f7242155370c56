/*
 * On "explodeLevel", moves this object far outside the scene and destroys it after a Puppet wait
 * of 2.
 */
using UnityEngine;

public class LavaCollidersContainer : MonoBehaviour
{	
	
	void Start(){
		GameMaster.caller.Listen("explodeLevel",onLevelExplode);
	}
	
	void onLevelExplode(){
		transform.position = new Vector3(100000,100000,100000);
		GetComponent<Puppet>().WaitToDo(()=>{Destroy(gameObject);},2);
	}
}
