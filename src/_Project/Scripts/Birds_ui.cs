/*
 * Puts a bird back in its pool when gameplay begins. It unparents the bird first and removes its
 * listener, and similiInit registers the listener again when the bird is reused.
 */
using UnityEngine;

public class Birds_ui : MonoBehaviour
{
	private Pooled pool;

	public void init()
	{
		Object.DontDestroyOnLoad(base.gameObject);
		pool = GetComponent<Pooled>();
		similiInit();
	}

	public void similiInit()
	{
		GameMaster.caller.Listen("beginGameplay", poolMe);
	}

	public void poolMe()
	{
		GameMaster.caller.CancelListen("beginGameplay", poolMe);
		base.transform.parent = null;
		pool.pool();
	}
}
