/*
 * Carries who touched, its identity tag, and whether the message is itself a reply.
 */
using UnityEngine;

public class CollisionInfo
{
	public MonoBehaviour toucher;
	public string tag;
	public bool answering;
	
	public CollisionInfo(MonoBehaviour toucher, string tag, bool answering = false)
	{
		this.toucher = toucher;
		this.tag = tag;
		this.answering = answering;
	}
}
