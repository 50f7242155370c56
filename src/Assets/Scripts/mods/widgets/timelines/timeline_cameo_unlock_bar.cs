/*
 * Reads unlock_bar entries from C2C/UnlockBarData.xml at startup and adds each to this timeline.
 */
using UnityEngine;

using System.IO;
using System.Xml;

 

public class timeline_cameo_unlock_bar : Timeline
{

	// Use this for initialization
	void Start ()
	{
		Debug.Log("xy: "+"start");
		Reload();
	}

	public void Reload(){
		string path = com.TalneVio.Framework.Utils.HomeDir() + "/C2C/UnlockBarData.xml";
		// A missing file is skipped silently, leaving the timeline unchanged.
		if (File.Exists(path))
		{

			XmlDocument doc = new XmlDocument();
			// Null resolvers stop external DTDs and entities from being fetched.
			doc.XmlResolver = null;
			XmlTextReader reader = new XmlTextReader(path);
			reader.XmlResolver = null;
			doc.Load(reader);

			XmlNodeList menu_nodes = doc.GetElementsByTagName("menu");
			foreach(XmlNode node in menu_nodes)
			{
				// Only direct unlock_bar children of each menu element are taken.
				XmlNodeList nodes = node.SelectNodes("unlock_bar");
				foreach(XmlNode item in nodes)
				{
					AddDCPointFromNode(item, 0);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
