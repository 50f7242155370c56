using UnityEngine;

public class ReactionTimeline : UIReaction{	
	public string label = string.Empty;
	public string labelInstant = string.Empty;	//instant would be hide

	public override void onCalled(GameObject go, bool instant)
	{
		if(!instant)
		{
			// An empty label plays from frame 0.
			if(label != string.Empty)
			{
				go.GetComponent<Timeline>().Play(label);
			}
			else
			{	//default is play no matter what
				go.GetComponent<Timeline>().Play(0);
			}
		}
		else
		{
			// Instant stops at labelInstant, or at the last frame when it is empty.
			if(labelInstant != string.Empty)	//this is the instant hide label
			{
				go.GetComponent<Timeline>().Stop(labelInstant);
			}
			else	//default is stop at the last frame
			{
				go.GetComponent<Timeline>().Stop(go.GetComponent<Timeline>().lastFrame);
			}
		}
	}
}
