/// <summary>
/// Holds keyframe data for a six-frame animation of one part named instance183. getFile fills
/// frames with one transform per frame, moving the part from x 8.1 to the origin while its scale
/// grows from 0.0566 by 0.055 to 1 by 1.
/// </summary>
public class timeline_dash_fx_timeline : Timeline {

	public timeline_dash_fx_timeline() {
	}
	
			protected override void getFile(){
			// Only frame 0 gives rotation and color; frames 1 to 5 pass null for both.
			frames = new FrameInTransform[][] {
			new FrameInTransform[]{new FrameInTransform("instance183", new UnityEngine.Vector3(8.1f, -0.1f, 0f), new UnityEngine.Vector3(0f, 0f, 0f), new UnityEngine.Vector3(0.0566f, 0.055f, 1f), new UnityEngine.Color(1f, 1f, 1f, 1f))},
			new FrameInTransform[]{new FrameInTransform("instance183", new UnityEngine.Vector3(4f, -0.1f, 0f), null, new UnityEngine.Vector3(0.522f, 1.0002f, 1f), null)},
			new FrameInTransform[]{new FrameInTransform("instance183", new UnityEngine.Vector3(1.5f, -0.15f, 0f), null, new UnityEngine.Vector3(0.8013f, 1.5674f, 1f), null)},
			new FrameInTransform[]{new FrameInTransform("instance183", new UnityEngine.Vector3(0.9f, 0.1f, 0f), null, new UnityEngine.Vector3(0.8944f, 1.7564f, 1f), null)},
			new FrameInTransform[]{new FrameInTransform("instance183", new UnityEngine.Vector3(0.7f, 0.1f, 0f), null, new UnityEngine.Vector3(0.9208f, 1.5673f, 1f), null)},
			new FrameInTransform[]{new FrameInTransform("instance183", new UnityEngine.Vector3(0f, 0f, 0f), null, new UnityEngine.Vector3(1f, 1f, 1f), null)}				};
				
				// Six slots, matching the six frames; none is filled here.
				instructions = new Instruction[6];
				}
				}
