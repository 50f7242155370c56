/*
 * Spawns a pooled dust particle at this object every 60 frames, after a first wait of 90.
 */
using UnityEngine;

public class MakeDust : MonoBehaviour
{

    int spawnDustTimer = 30;

    void Awake()
    {
        spawnDustTimer = Random.Range(90, 90);
    }

    void Update()
    {
        spawnDustTimer -= 1;
        if (spawnDustTimer <= 0)
        {
            // Integer Range(1,1) returns 1, so dustParticle_1 is always used.
            int randomParticle = Random.Range(1, 1);
            spawnDustTimer = Random.Range(60, 60);
            NormalParticleExplosion npe = Pooled.instantiate("particles/dust/dustParticle_" + randomParticle).GetComponent<NormalParticleExplosion>();

            npe.explode(transform.position);
        }
    }
}
