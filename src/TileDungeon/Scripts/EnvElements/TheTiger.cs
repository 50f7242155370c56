/*
 * Animates a face from three moving blocks. The mouth's sliced sprite grows as the followed block
 * sinks below its start, and the eyes fade in as all three blocks move away from their starting
 * spots. Each block's MovingElement events for close, open and rumble play a matching stone sound.
 */
using UnityEngine;

public class TheTiger : MonoBehaviour {

    [SerializeField] Transform blocToFollow;

    Vector3 initialPosLeft;
    Vector3 initialPosRight;
    
    [SerializeField] Transform leftBloc;
    [SerializeField] Transform rightBloc;

    Vector3 initialPos;
    float initialHeight;

    tk2dSlicedSprite mouth;
    tk2dSprite eyes;
    
	// Use this for initialization
	void Awake () {
        eyes = transform.parent.FindChild("eyes_of_the_tiger").GetComponent<tk2dSprite>();
        mouth = GetComponent<tk2dSlicedSprite>();
        // Start positions are captured in Awake, so the blocks must already be in place at that
        // point.
        initialPos = blocToFollow.position;
        initialHeight = mouth.dimensions.y;

        initialPosLeft = leftBloc.position;
        initialPosRight = rightBloc.position;

        blocToFollow.GetComponent<MovingElement>().caller.Listen("close", onClose);
        blocToFollow.GetComponent<MovingElement>().caller.Listen("open", onOpen);
        blocToFollow.GetComponent<MovingElement>().caller.Listen("rumble", onRumble);

        leftBloc.GetComponent<MovingElement>().caller.Listen("close", onClose);
        leftBloc.GetComponent<MovingElement>().caller.Listen("open", onOpen);
        leftBloc.GetComponent<MovingElement>().caller.Listen("rumble", onRumble);

        rightBloc.GetComponent<MovingElement>().caller.Listen("close", onClose);
        rightBloc.GetComponent<MovingElement>().caller.Listen("open", onOpen);
        rightBloc.GetComponent<MovingElement>().caller.Listen("rumble", onRumble);
	}

    void onOpen()
    {

        AudioObject AO = AudioController.Play("sliding_stone");
    }

    void onClose()
    {

        AudioObject AO = AudioController.Play("env_slidingstone_close_000");
    }

    void onRumble()
    {
        AudioObject AO = AudioController.Play("rumble_stone");
    }
	
	// Update is called once per frame
	void Update () {

        Vector2 newDimens = mouth.dimensions;

        // Height grows by the block's drop. Example: a block starting at y 100 with height 40 that
        // sinks to 70 gives a mouth 70 tall.
        newDimens.y = (initialPos.y - blocToFollow.position.y) + initialHeight;

        mouth.dimensions = newDimens;

        // Alpha is 0.005 times the smallest of three shifts: the block's drop, the left block
        // moving right, the right block moving left. The eyes show only when all have moved, and
        // 200 units gives full alpha. Values below zero are not clamped here.
        eyes.color = new Color(1,1,1, Mathf.Min(initialPos.y - blocToFollow.position.y, leftBloc.position.x - initialPosLeft.x, initialPosRight.x - rightBloc.position.x ) * .005f    );
	
	}
}
