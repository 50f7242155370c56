/*
 * Spawns pooled bubble particles at this object on a per-frame countdown. The serialized flags
 * pick one of three timing profiles, and fromGroundDeepUnder takes priority over
 * makeALotOfBubbles.
 */
using UnityEngine;

public class MakeBubbles : MonoBehaviour {

    [SerializeField] bool fromGroundDeepUnder;
    [SerializeField] bool makeALotOfBubbles;

    int spawnBubbleTimer = 66;

    void Awake()
    {
        // Initial delays are random so emitters don't fire together. Integer Random.Range excludes
        // the max.
        if(fromGroundDeepUnder)
        {
            spawnBubbleTimer = Random.Range(90,1200);
        }
        else if(makeALotOfBubbles)
        {
            spawnBubbleTimer = Random.Range(4,8);
        }
        else
            spawnBubbleTimer = Random.Range(60,150);
    }


    void Update()
    {
        spawnBubbleTimer -= 1;

        if (spawnBubbleTimer <= 0)
        {
            int randomParticle;

            // Deep emitters use types 1–9 and wait 300–1049 frames; busy ones use types 1–5 every
            // 4–7; the default uses types 1–6 every 60–149.
            if(fromGroundDeepUnder)
            {
               randomParticle = Random.Range(1, 10);
               spawnBubbleTimer = Random.Range(300, 1050);
            }
            else if(makeALotOfBubbles)
            {
               randomParticle = Random.Range(1, 6);
               spawnBubbleTimer = Random.Range(4, 8);
            }
            else
            {
               randomParticle = Random.Range(1, 7);
               spawnBubbleTimer = Random.Range(60, 150);
            }

            NormalParticleExplosion npe = Pooled.instantiate("particles/bubbles/bubbleParticle_" + randomParticle).GetComponent<NormalParticleExplosion>();

            npe.explode(transform.position + new Vector3(0, 0, 177));

        }
    }
}
