/*
 * Tints every child sprite with the shared static theColor before the base setup, so theColor must
 * be set before explode.
 */
using UnityEngine;

public class DrillParticle : NormalParticleExplosion {

	public static Color theColor;
	
	protected override void initParts(BaseParticle[] parts)
	{
		tk2dSprite[] spri = GetComponentsInChildren<tk2dSprite>();
		int i = spri.Length;
		while(i-- > 0){
		
			spri[i].color = theColor;
		}
	
	
		base.initParts (parts);
	}
}
