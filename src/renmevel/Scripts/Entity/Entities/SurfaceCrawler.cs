/*
 * Implements a pooled spark that falls until it touches a collider and then slides along that
 * surface, spinning 13 degrees per tick. The travel direction is the contact normal rotated 90
 * degrees, signed by clockwise and scaled by speed, with the normal refined by raycasts against
 * layer 15. Past an edge, stickBackToCollider raycasts ahead to find and snap onto the next
 * surface. The spark pools itself 720 ticks after similiInit.
 */
using UnityEngine;

/// <summary>
/// mimics smart surface collide
/// </summary>
public class SurfaceCrawler : BasicSimpleEntity , IPoolable
{
    public bool clockwise = true;
    public float speed = 5;

    /// <summary>
    /// This is the collider being crawled; null means the spark is falling.
    /// </summary>
    Collider primeCol;

    /// <summary>
    /// speeds is the velocity along the surface, and angle is the latest surface normal.
    /// </summary>
    Vector3 speeds = new Vector3(), lastContactPoint, angle;

    Collider col;

    Rigidbody rig;

    public MainChar myMaster;

    Ray ray;
    /// <summary>
    /// Half the diagonal of the collider's bounds, measured once in Awake.
    /// </summary>
    float rayLen;

    Pooled pool;

    /// <summary>
    /// Allows only one surface change per update; update clears it.
    /// </summary>
    bool switched;

    tk2dSprite spr;

    void Awake()
    {
        colIdentity = "electricSpark";

        col = collider;

        rayLen = col.bounds.extents.magnitude;

        rig = rigidbody;

        pool = GetComponent<Pooled>();
        spr = GetComponent<tk2dSprite>();

        ray = new Ray();
    }
    
    public override void init()
    {
        base.init();
        similiInit();
    }

    public override void update()
    {
        // Rigidbody velocity is zeroed every tick, and movement is set through vX and vY before
        // base.update.
        rig.velocity = Vector3.zero;

        if (primeCol == null)
        {
            // While falling, gravity of .3 per tick builds up in vY.
            vY -= .3f;
        }

        else
        {
            vX = speeds.x;
            vY = speeds.y;
        }

        myTrans.Rotate(new Vector3(0, 0, clockwise ? 13 : -13 ));

        base.update();

        switched = false;
    }

    void OnCollisionEnter(Collision colInfos)
    {
        if (primeCol != colInfos.collider && !switched)
        {
            switched = true;
            primeCol = colInfos.collider;
            onCollisionStay(colInfos);
        }
    }

    void OnCollisionStay(Collision colInfos)
    {
        if (colInfos.collider == primeCol)
        {
            onCollisionStay(colInfos);
        }
    }
    
    void onCollisionStay(Collision colInfos)
    { 
        lastContactPoint = colInfos.contacts[0].point;

        angle = colInfos.contacts[0].normal;

        // A ray cast from 2 units outside the center toward the contact point, up to rayLen on
        // layer 15, replaces the contact normal with its hit normal.
        ray.origin = col.bounds.center + angle*2;
        ray.direction = (lastContactPoint - ray.origin).normalized;

        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, rayLen, 1 << 15))
        {
            angle = hit.normal;
        }

        // For example, normal (0,1) with clockwise true rotates to (-1,0), so speed 5 gives speeds
        // of (-5,0).
        speeds = (Quaternion.Euler(new Vector3(0, 0, clockwise ? 90 : -90)) * angle) * speed;
    }

    void OnCollisionExit(Collision colInfos)
    {
        if (colInfos.contacts.Length == 0)
        {
            return;
        }

        if (colInfos.collider == primeCol)
        {
            // If a ray inward along -angle still hits layer 15, the surface continues; otherwise
            // the spark has passed an edge.
            Vector3 center = col.bounds.center + angle * 2;

            ray.origin = center;
            ray.direction = -angle;
            RaycastHit hit;
            if (!Physics.Raycast(ray, out hit, rayLen, 1 << 15))
            {
                primeCol = null;

                stickBackToCollider(colInfos.collider, colInfos.contacts[0]);
            }
        }

    }

    /// <summary>
    /// Casts from 0.1 of speeds ahead of the center toward the contact point advanced by the same
    /// amount. On a hit, it takes the new normal and tangent and places the spark at the hit point,
    /// moved along the tangent by the distance already covered past the last contact and out by .45
    /// of rayLen. On a miss primeCol stays null, so the spark falls.
    /// </summary>
    void stickBackToCollider(Collider collider, ContactPoint contactPoint)
    {
        Vector3 dif = lastContactPoint - contactPoint.point;
        float spaceToLard = (speeds - dif).magnitude;

        Vector3 predic = contactPoint.point + speeds * .1f;

        Vector3 aim = col.bounds.center + speeds*.1f;
        ray.origin = aim;
        var dir = predic - aim;
        ray.direction = dir.normalized;

        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, dir.magnitude * 2f, 1 << 15))
        {
            
            angle = hit.normal;
            speeds = (Quaternion.Euler(new Vector3(0, 0, clockwise ? 90 : -90)) * angle) * speed;

            float lardMade = (lastContactPoint - hit.point).magnitude;

            spaceToLard -= lardMade;

            myTrans.position = hit.point + speeds * lardMade / speed + angle * rayLen * .45f;

            primeCol = hit.collider;
        }
    }

    public void similiInit()
    {
        // The spark is pooled 720 (30*24) ticks after each reuse.
        pup.WaitToDo(disappear1, 30 * 24, "disappear");
    }

    void disappear1()
    {
        pool.pool();
    }

    internal void start(MainChar myMaster)
    {
        this.myMaster = myMaster;

        spr.SetSprite("electricBall_spark" + myMaster.mp.myPlayer);
    }
}
