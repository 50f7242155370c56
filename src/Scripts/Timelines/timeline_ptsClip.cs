/// <summary>
/// Holds a 52-frame animation for one part named inside and ends it with a destroy event. getFile
/// fills frames with one entry per frame and sizes instructions to the same length, so index 51
/// lines up with the last frame. The part rises from y 6 to 54.85 while its color darkens from
/// 0.9804 grey to black. It then has 31 frames with no keys. Finally it shrinks from scale 0.9918
/// to 0.041 while falling back to y 27.
/// </summary>
public class timeline_ptsClip : Timeline {

	public timeline_ptsClip() {
	}
	
			/// <summary>
			/// Assigns only the frames and instructions fields. Each call builds fresh arrays.
			/// </summary>
			protected override void getFile(){
			// Frames 0 to 7 key position, scale and color, with scale reaching exactly 1 by 1 at
			// frame 7. Frames 8 to 12 pass null for scale and keep darkening until color reaches
			// black at frame 12, while y falls from 54.1 to 39. Rotation is given only at frame 0
			// and frame 51, as zero both times.
			frames = new FrameInTransform[][] {
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 6f, 0f), new UnityEngine.Vector3(0f, 0f, 0f), new UnityEngine.Vector3(1.6f, 1.4f, 1f), new UnityEngine.Color(0.9804f, 0.9804f, 0.9804f, 1f))},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 26.1f, 0f), null, new UnityEngine.Vector3(1.1804f, 1.7574f, 1f), new UnityEngine.Color(0.7647f, 0.7647f, 0.7647f, 1f))},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 35f, 0f), null, new UnityEngine.Vector3(0.9929f, 1.9172f, 1f), new UnityEngine.Color(0.6667f, 0.6667f, 0.6667f, 1f))},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 39.8f, 0f), null, new UnityEngine.Vector3(0.8944f, 2.0011f, 1f), new UnityEngine.Color(0.6157f, 0.6157f, 0.6157f, 1f))},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 42.35f, 0f), null, new UnityEngine.Vector3(0.8408f, 2.0468f, 1f), new UnityEngine.Color(0.5882f, 0.5882f, 0.5882f, 1f))},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(-0.25f, 48.3f, 0f), null, new UnityEngine.Vector3(0.9163f, 1.5502f, 1f), new UnityEngine.Color(0.451f, 0.451f, 0.451f, 1f))},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(-0.4f, 52.15f, 0f), null, new UnityEngine.Vector3(0.9664f, 1.221f, 1f), new UnityEngine.Color(0.3608f, 0.3608f, 0.3608f, 1f))},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(-0.5f, 54.85f, 0f), null, new UnityEngine.Vector3(1f, 1f, 1f), new UnityEngine.Color(0.302f, 0.302f, 0.302f, 1f))},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(-0.5f, 54.1f, 0f), null, null, new UnityEngine.Color(0.2863f, 0.2863f, 0.2863f, 1f))},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(-0.4f, 52.3f, 0f), null, null, new UnityEngine.Color(0.2549f, 0.2549f, 0.2549f, 1f))},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(-0.35f, 49.6f, 0f), null, null, new UnityEngine.Color(0.2f, 0.2f, 0.2f, 1f))},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(-0.2f, 45.8f, 0f), null, null, new UnityEngine.Color(0.1294f, 0.1294f, 0.1294f, 1f))},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 39f, 0f), null, null, new UnityEngine.Color(0f, 0f, 0f, 1f))},
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 38.9f, 0f), null, new UnityEngine.Vector3(0.9918f, 0.9918f, 1f), null)},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 38.6f, 0f), null, new UnityEngine.Vector3(0.9665f, 0.9665f, 1f), null)},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 38.05f, 0f), null, new UnityEngine.Vector3(0.9223f, 0.9223f, 1f), null)},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 37.2f, 0f), null, new UnityEngine.Vector3(0.8567f, 0.8567f, 1f), null)},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 36.05f, 0f), null, new UnityEngine.Vector3(0.7656f, 0.7656f, 1f), null)},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 34.5f, 0f), null, new UnityEngine.Vector3(0.641f, 0.641f, 1f), null)},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 32.3f, 0f), null, new UnityEngine.Vector3(0.4631f, 0.4631f, 1f), null)},
			new FrameInTransform[]{new FrameInTransform("inside", new UnityEngine.Vector3(0f, 27f, 0f), new UnityEngine.Vector3(0f, 0f, 0f), new UnityEngine.Vector3(0.041f, 0.041f, 1f), new UnityEngine.Color(0f, 0f, 0f, 1f))}				};
				
				// The 52 slots match the 52 frames. Only index 51 is assigned, so the frame that
				// brings scale to 0.041 is the one that carries the event.
				instructions = new Instruction[52];
				 // The event type is event and its value is destroy; every other slot stays null.
				 instructions[51] = new Instruction("event", "destroy");
				}
			
			}
