/*
 * Declares a separate type that behaves exactly as NormalParticleExplosion and adds no members.
 */
using UnityEngine;

public class LavaBurstExplosion : NormalParticleExplosion
{
}
