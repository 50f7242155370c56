/*
 * Destroys its own object on Awake unless it is marked to move.
 */
using UnityEngine;

public class CheckpointTarget : MonoBehaviour 
{
	public bool willMove;
	
	void Awake()
	{
		if(!willMove)
			Destroy(gameObject);
	}
}
