/*
 * Scatters pooled particles along a horizontal strip when the camera shakes. A big shake queues 8
 * spawns with up to 3 big particles; a small one queues 3 with at most 1. Update counts down a
 * short random timer and spawns one particle each time it expires, until the queue is empty. A new
 * shake while spawning resets the counts.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakeParticlesFromTop : MonoBehaviour {

    [SerializeField] List<GameObject> smallParticles = new List<GameObject>();
    [SerializeField] List<GameObject> bigParticles = new List<GameObject>();

    /// <summary>
    /// Range of horizontal offsets from this object's position for each spawn.
    /// </summary>
    int minX = 60;
    int maxX = 1220;

    string impactstrength;

    bool itHasBegun;
    int numExplos;

    float randBigParticles;
    int maxBigParticlesNum;

    int spawnParticleTimer;
    void Awake()
    {
        GameMaster.caller.Listen("BigCamShake", makeBigPExplo);
        GameMaster.caller.Listen("SmallCamShake", makeSmallPExplo);
    }

    void makeBigPExplo()
    {
        // A roll of 0 makes the first spawn big.
        randBigParticles = 0;
        itHasBegun = true;
        numExplos = 8;
        maxBigParticlesNum = 3;
    }

    void makeSmallPExplo()
    {
        randBigParticles = Random.value;
        itHasBegun = true;
        numExplos = 3;
        maxBigParticlesNum = 1;
    }



    void Update()
    {
        if(itHasBegun)
        {
            spawnParticleTimer -= 1;
            if (spawnParticleTimer <= 0)
            {
                string particleName;

                // A spawn is big when the roll is at most 0.075 and big slots remain, so after the
                // first spawn about 7.5% of rolls are big.
                if (randBigParticles <= .075f && maxBigParticlesNum > 0)
                {
                    // The prefab's name is used as the pool path under particles/, so names in the
                    // lists must match pooled resources.
                    particleName = bigParticles[Random.Range(0, bigParticles.Count)].name;
                    maxBigParticlesNum -= 1;
                }
                else
                {
                    particleName = smallParticles[Random.Range(0, smallParticles.Count)].name;
                }
                NormalParticleExplosion npe = Pooled.instantiate("particles/"+particleName).GetComponent<NormalParticleExplosion>();

                npe.explode(transform.position + new Vector3((float)Random.Range(minX, maxX), 0, 0));

                // Next spawn comes in 2 to 8 frames.
                spawnParticleTimer = Random.Range(2,9);

                randBigParticles = Random.value;

                numExplos -= 1;

                if (numExplos <= 0)
                {
                    itHasBegun = false;
                }


            }
        }
    }

}
