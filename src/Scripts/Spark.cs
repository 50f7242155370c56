/*
 * Returns a pooled spark to its pool 800 after init2, or earlier when disappear is called
 * directly. Either way, the tagged wait is cancelled first, so pooling happens once.
 */
using UnityEngine;

public class Spark : MonoBehaviour
{
	public MainChar myMaster;
	Puppet pup;
	
	Pooled pool;
	
	void Awake()
	{
		
		pup = GetComponent<Puppet>();

		pool = GetComponent<Pooled>();
	}

	public void init2()
	{
		pup.WaitToDo(beginToDisappear,800,"disappear");
	}
	
	void beginToDisappear()
	{
		disappear();
	}
	
	public void disappear()
	{
		pup.CancelWaitToDo("disappear");
		pool.pool();
	}
}
