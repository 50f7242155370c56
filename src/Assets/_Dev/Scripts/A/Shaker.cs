using UnityEngine;

// Shakes its object (the cameras' holders) around wherever it is moved to, once a tick.
// shake: a steady vibration (intensityX/Y, vibrationsPerSecond, which can be tweened) for a number of ticks,
// or until stopShake when frames is -1. shock: a jolt that fades out over its ticks, after an optional delay;
// it adds to a running shake. easing: the share of the way to the next vibration point covered each tick.
// Each new shake or shock starts afresh, from no offset.
public class Shaker : MonoBehaviour {
    public float intensityX;
    public float intensityY;
    public int vibrationsPerSecond;

    float easing;
    int shakeTime;
    int shakeWait;
    Vector2 shakeAt;
    Vector2 shakeTo;

    float shockX;
    float shockY;
    float shockEasing;
    int shockVps;
    int shockTime;
    int shockLength;
    int shockDelay;
    int shockWait;
    Vector2 shockAt;
    Vector2 shockTo;

    Vector2 applied;

    public void shake(int frames, float intensityX, float intensityY, int vibrationsPerSecond, float easing){
        this.intensityX = intensityX;
        this.intensityY = intensityY;
        this.vibrationsPerSecond = vibrationsPerSecond;
        this.easing = easing;
        shakeTime = frames;
        shakeAt = shakeTo = Vector2.zero;
        shakeWait = 0;
    }

    public void shock(int frames, float intensityX, float intensityY, int vibrationsPerSecond, float easing, int delay = 0){
        shockX = intensityX;
        shockY = intensityY;
        shockVps = vibrationsPerSecond;
        shockEasing = easing;
        shockTime = shockLength = frames;
        shockDelay = delay;
        shockAt = shockTo = Vector2.zero;
        shockWait = 0;
    }

    public void stopShake(){
        shakeTime = shockTime = 0;
    }

    protected virtual void FixedUpdate(){
        Vector2 offset = Vector2.zero;
        if(shakeTime != 0){
            if(shakeTime > 0)
                shakeTime--;
            offset += vibrate(ref shakeAt, ref shakeTo, ref shakeWait, intensityX, intensityY, vibrationsPerSecond, easing);
        }
        if(shockTime > 0){
            if(shockDelay > 0){
                shockDelay--;
            }else{
                float fade = (float)shockTime / shockLength;
                shockTime--;
                offset += vibrate(ref shockAt, ref shockTo, ref shockWait, shockX * fade, shockY * fade, shockVps, shockEasing);
            }
        }
        if(offset != applied){
            transform.localPosition += (Vector3)(offset - applied);
            applied = offset;
        }
    }

    static Vector2 vibrate(ref Vector2 at, ref Vector2 to, ref int wait, float x, float y, int vps, float easing){
        if(wait-- <= 0){
            wait = 60 / Mathf.Max(vps, 1);
            to = new Vector2(-Mathf.Sign(to.x) * Random.Range(.5f, 1f) * x, -Mathf.Sign(to.y) * Random.Range(.5f, 1f) * y);
        }
        at += (to - at) * easing;
        return at;
    }
}
