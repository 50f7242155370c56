/*
 * Runtime copy of one movement step, filled in by CheckpointEditor.cloneToHomologue from its
 * editable values.
 */
using UnityEngine;
using System;

[Serializable]
public class Checkpoint
{
	public float rotation;
	public Vector3 targetPos;
	public Transform target;
	public int shockTime;
	public Vector3 rumble;
	public bool stopHere;
	public Holoville.HOTween.EaseType easing;
	public float time;
	public bool rotates;
	public bool moves;

	public string evnt;
}
