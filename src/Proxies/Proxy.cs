/*
 * A Proxy tags a GameObject with a named value. getProxy returns the first Proxy on that object
 * with a matching proxyName, or null.
 */
using UnityEngine;

public class Proxy : MonoBehaviour{
	public string proxyName = string.Empty;
	
	public static Proxy getProxy(GameObject go, string name)
	{
		Proxy[] p = go.GetComponents<Proxy>();
		foreach(Proxy pr in p)
		{
			if(pr.proxyName == name)
				return pr;
		}
		return null;
	}
}

public class ProxyString : Proxy{
	public string value;
}
public class ProxyInt : Proxy{
	public int value;
}
public class ProxyBool : Proxy{
	public bool value;
}
