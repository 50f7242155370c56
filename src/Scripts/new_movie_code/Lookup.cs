/*
 * Per-name cache for Timeline.getSprites; the looked flags tell a search that found nothing apart
 * from one that has not been made yet.
 */
using UnityEngine;

public class Lookup 
{
	public Transform transform;
	public tk2dBaseSprite sprite;
	public tk2dSlicedSprite spriteS;
	public tk2dTextMesh spriteT;
	public tk2dBaseSprite[] sprites;
	public tk2dTextMesh[] spriteTs;
	public bool lookedSprite;
	public bool lookedSprites;
}
