/*
 * Blocks a set of AI path nodes until the startPower event, then hides itself and unblocks them.
 * In Collector mode the object deactivates at once.
 */
using UnityEngine;

public class TeleportStartingCut : MonoBehaviour {

    public AIPathNode[] nodesToBlock;
    // Use this for initialization
	void Awake () {

        GameMaster.caller.Listen("startPower", removeWalls);

        // Nodes are blocked after a 10 delay rather than in Awake.
        PuppetMaster.WaitToDo(blockNodes, 10, ActiveState.Play, 0, false);

        if(FPI.sessionStats.currentMode == "Collector")
        {
            gameObject.SetActive(false);
        }
	
	}

    void blockNodes()
    {
        int numNodes = nodesToBlock.Length;
        while(numNodes-- > 0)
        {
            // A very large interestWithoutGoat value is the blocked state; removeWalls resets it
            // to 0.
            nodesToBlock[numNodes].interestWithoutGoat = 10000000;
        }
    }

    void removeWalls()
    {
        GameMaster.caller.CancelListen("startPower", removeWalls);
        gameObject.SetActive(false);

        int numNodes = nodesToBlock.Length;
        while(numNodes-- > 0)
        {
            nodesToBlock[numNodes].interestWithoutGoat = 0;
        }
        
    }
}
