public partial class timeline_cameo_unlock_bar: Timeline{
	/// <summary>
	/// Overrides the base Timeline hook by filling three inherited fields: frames, a jagged array
	/// with one inner array per frame index; instructions, which holds either null or an event at
	/// each index; and labels, which name start indices. All values are literals, so every call
	/// builds new arrays with the same contents. The label indices line up with frame positions.
	/// For example, "hide" at 163 is the frame that resets the bar to y -50.8, so adding or
	/// removing a frame shifts every later label and instruction position.
	/// </summary>
	protected override void getFile(){
	timeline_cameo_unlock_bar t=this;
	// Each inner array lists the transforms for one frame, keyed "bar" or "rays". An empty array
	// sets nothing, and a null argument carries no value for that channel. Frames 0–14 drop the
	// bar from y 49.2 to an overshoot of -60.8 at frame 9, then back to -50.8. Frame 15 flashes it
	// white at scale 1.1662, fading to black at scale 1 by frame 22. From frame 30 it slides to
	// -368.1 by frame 79. It then jitters near -360 while its scale climbs about 0.0039 per frame
	// to 1.275 and the rays alpha rises from 0 to 0.9805. Frames 163–168 lift it back to 49.2 in
	// steps of 4, 12, 20, 28 and 36.
	frames=new FrameInTransform[][]{
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, 49.2f, 0),
				new UnityEngine.Vector3(0, 0, 0),
				new UnityEngine.Vector3(1, 1, 1),
				new UnityEngine.Color(0f,0f,0f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, 172.25f, 0),
				new UnityEngine.Vector3(0, 0, 0),
				new UnityEngine.Vector3(1, 1, 1),
				new UnityEngine.Color(1,1,1,0.9805f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, 13.2f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -10.4f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -27.1f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -39.15f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -47.85f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -53.95f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -57.9f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -60.1f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -60.8f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -60.55f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -59.8f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -58.3f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -55.65f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -50.8f, 0),
				new UnityEngine.Vector3(0, 0, 0),
				new UnityEngine.Vector3(1, 1, 1),
				new UnityEngine.Color(0f,0f,0f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, 172.25f, 0),
				new UnityEngine.Vector3(0, 0, 0),
				new UnityEngine.Vector3(1, 1, 1),
				new UnityEngine.Color(1,1,1,0.9805f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -50.8f, 0),
				new UnityEngine.Vector3(0, 0, 0),
				new UnityEngine.Vector3(1.1662f, 1.1662f, 1),
				new UnityEngine.Color(1,1,1,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, 172.25f, 0),
				new UnityEngine.Vector3(0, 0, 0),
				new UnityEngine.Vector3(1, 1, 1),
				new UnityEngine.Color(1,1,1,0.9805f)
			)
		}
		,
		new FrameInTransform[]{

		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				null,
				null,
				new UnityEngine.Vector3(1.1006f, 1.1006f, 1),
				new UnityEngine.Color(0.6039f,0.6039f,0.6039f,1f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.55f, -50.8f, 0),
				null,
				new UnityEngine.Vector3(1.0588f, 1.0588f, 1),
				new UnityEngine.Color(0.3529f,0.3529f,0.3529f,1f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -50.8f, 0),
				null,
				new UnityEngine.Vector3(1.0311f, 1.0311f, 1),
				new UnityEngine.Color(0.1882f,0.1882f,0.1882f,1f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				null,
				null,
				new UnityEngine.Vector3(1.0133f, 1.0133f, 1),
				new UnityEngine.Color(0.0784f,0.0784f,0.0784f,1f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				null,
				null,
				new UnityEngine.Vector3(1.0033f, 1.0033f, 1),
				new UnityEngine.Color(0.0196f,0.0196f,0.0196f,1f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				null,
				null,
				new UnityEngine.Vector3(1, 1, 1),
				new UnityEngine.Color(0f,0f,0f,1f)
			)
		}
		,
		new FrameInTransform[]{

		}
		,
		new FrameInTransform[]{

		}
		,
		new FrameInTransform[]{

		}
		,
		new FrameInTransform[]{

		}
		,
		new FrameInTransform[]{

		}
		,
		new FrameInTransform[]{

		}
		,
		new FrameInTransform[]{

		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -52.25f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -56.9f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -64.75f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -75.65f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -89.05f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -104.2f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -120.2f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -136.45f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -152.35f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -167.7f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -182.3f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -196.1f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -209f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -221.15f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -232.45f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -243.05f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -252.9f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -262.15f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -270.75f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -278.8f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -286.3f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -293.35f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -299.9f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -306f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -311.7f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -317f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -322f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -326.6f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -330.9f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -334.9f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -338.55f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -342f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -345.15f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -348.05f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -350.75f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -353.2f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -355.4f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -357.45f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -359.25f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -360.9f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -362.3f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -363.6f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -364.7f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -365.6f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -366.4f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -367, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -367.5f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -367.85f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -368.05f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -368.1f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -368, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -367.8f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -367.4f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -366.8f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -366.1f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -365.2f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -364.2f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -363f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -361.6f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -360.1f, 0),
				null,
				null,
				null
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.9f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -360.6f, 0),
				null,
				new UnityEngine.Vector3(1.0001f, 1.0001f, 1),
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -362.1f, 0),
				null,
				new UnityEngine.Vector3(1.0002f, 1.0002f, 1),
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -360.1f, 0),
				null,
				new UnityEngine.Vector3(1.0041f, 1.0041f, 1),
				new UnityEngine.Color(0.0157f,0.0157f,0.0157f,1f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -358.1f, 0),
				null,
				new UnityEngine.Vector3(1.0081f, 1.0081f, 1),
				new UnityEngine.Color(0.0275f,0.0275f,0.0275f,1f)
			),
			new FrameInTransform(
				"rays", 
				null,
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0039f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(640.5f, -360.1f, 0),
				null,
				new UnityEngine.Vector3(1.012f, 1.012f, 1),
				new UnityEngine.Color(0.0431f,0.0431f,0.0431f,1f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641.5f, -362.1f, 0),
				null,
				new UnityEngine.Vector3(1.0159f, 1.0159f, 1),
				new UnityEngine.Color(0.0549f,0.0549f,0.0549f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.85f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0078f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -360.05f, 0),
				null,
				new UnityEngine.Vector3(1.0199f, 1.0199f, 1),
				new UnityEngine.Color(0.0706f,0.0706f,0.0706f,1f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(637.5f, -358.1f, 0),
				null,
				new UnityEngine.Vector3(1.0238f, 1.0238f, 1),
				new UnityEngine.Color(0.0824f,0.0824f,0.0824f,1f)
			),
			new FrameInTransform(
				"rays", 
				null,
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0117f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639, -359.05f, 0),
				null,
				new UnityEngine.Vector3(1.0277f, 1.0277f, 1),
				new UnityEngine.Color(0.098f,0.098f,0.098f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.8f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0156f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(640.5f, -360.05f, 0),
				null,
				new UnityEngine.Vector3(1.0316f, 1.0316f, 1),
				new UnityEngine.Color(0.1098f,0.1098f,0.1098f,1f)
			),
			new FrameInTransform(
				"rays", 
				null,
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0195f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -360.6f, 0),
				null,
				new UnityEngine.Vector3(1.0356f, 1.0356f, 1),
				new UnityEngine.Color(0.1255f,0.1255f,0.1255f,1f)
			),
			new FrameInTransform(
				"rays", 
				null,
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0234f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(638.5f, -361.05f, 0),
				null,
				new UnityEngine.Vector3(1.0395f, 1.0395f, 1),
				new UnityEngine.Color(0.1373f,0.1373f,0.1373f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.75f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0273f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(640f, -359.5f, 0),
				null,
				new UnityEngine.Vector3(1.0434f, 1.0434f, 1),
				new UnityEngine.Color(0.1529f,0.1529f,0.1529f,1f)
			),
			new FrameInTransform(
				"rays", 
				null,
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0313f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641.5f, -358.05f, 0),
				null,
				new UnityEngine.Vector3(1.0474f, 1.0474f, 1),
				new UnityEngine.Color(0.1647f,0.1647f,0.1647f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.7f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0352f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639, -360.55f, 0),
				null,
				new UnityEngine.Vector3(1.0513f, 1.0513f, 1),
				new UnityEngine.Color(0.1804f,0.1804f,0.1804f,1f)
			),
			new FrameInTransform(
				"rays", 
				null,
				null,
				null,
				new UnityEngine.Color(1,1,1,0.043f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(636.5f, -363.05f, 0),
				null,
				new UnityEngine.Vector3(1.0552f, 1.0552f, 1),
				new UnityEngine.Color(0.1922f,0.1922f,0.1922f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.65f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0469f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(638, -360.1f, 0),
				null,
				new UnityEngine.Vector3(1.0591f, 1.0591f, 1),
				new UnityEngine.Color(0.2078f,0.2078f,0.2078f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.6f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0547f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -357.1f, 0),
				null,
				new UnityEngine.Vector3(1.063f, 1.063f, 1),
				new UnityEngine.Color(0.2196f,0.2196f,0.2196f,1f)
			),
			new FrameInTransform(
				"rays", 
				null,
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0625f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641, -360.1f, 0),
				null,
				new UnityEngine.Vector3(1.067f, 1.067f, 1),
				new UnityEngine.Color(0.2353f,0.2353f,0.2353f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.55f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0664f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(642.5f, -363.1f, 0),
				null,
				new UnityEngine.Vector3(1.0709f, 1.0709f, 1),
				new UnityEngine.Color(0.2471f,0.2471f,0.2471f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.5f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0742f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641, -360.15f, 0),
				null,
				new UnityEngine.Vector3(1.0748f, 1.0748f, 1),
				new UnityEngine.Color(0.2627f,0.2627f,0.2627f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.45f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.082f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -357.1f, 0),
				null,
				new UnityEngine.Vector3(1.0787f, 1.0787f, 1),
				new UnityEngine.Color(0.2745f,0.2745f,0.2745f,1f)
			),
			new FrameInTransform(
				"rays", 
				null,
				null,
				null,
				new UnityEngine.Color(1,1,1,0.0898f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(638.5f, -356.6f, 0),
				null,
				new UnityEngine.Vector3(1.0827f, 1.0827f, 1),
				new UnityEngine.Color(0.2902f,0.2902f,0.2902f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.4f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.1016f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(637.5f, -356.1f, 0),
				null,
				new UnityEngine.Vector3(1.0866f, 1.0866f, 1),
				new UnityEngine.Color(0.302f,0.302f,0.302f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.35f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.1094f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.05f, -360.15f, 0),
				null,
				new UnityEngine.Vector3(1.0905f, 1.0905f, 1),
				new UnityEngine.Color(0.3176f,0.3176f,0.3176f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.3f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.1172f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(640.55f, -364.1f, 0),
				null,
				new UnityEngine.Vector3(1.0945f, 1.0945f, 1),
				new UnityEngine.Color(0.3294f,0.3294f,0.3294f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.25f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.1289f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(638.05f, -364.15f, 0),
				null,
				new UnityEngine.Vector3(1.0984f, 1.0984f, 1),
				new UnityEngine.Color(0.3451f,0.3451f,0.3451f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.2f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.1367f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(635.55f, -364.15f, 0),
				null,
				new UnityEngine.Vector3(1.1023f, 1.1023f, 1),
				new UnityEngine.Color(0.3569f,0.3569f,0.3569f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.15f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.1484f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(638.55f, -360.65f, 0),
				null,
				new UnityEngine.Vector3(1.1062f, 1.1062f, 1),
				new UnityEngine.Color(0.3725f,0.3725f,0.3725f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.1f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.1602f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641.55f, -357.1f, 0),
				null,
				new UnityEngine.Vector3(1.1102f, 1.1102f, 1),
				new UnityEngine.Color(0.3843f,0.3843f,0.3843f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -359.05f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.1719f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(640.5f, -357.1f, 0),
				null,
				new UnityEngine.Vector3(1.1141f, 1.1141f, 1),
				new UnityEngine.Color(0.4f,0.4f,0.4f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.95f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.1836f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.55f, -357.1f, 0),
				null,
				new UnityEngine.Vector3(1.118f, 1.118f, 1),
				new UnityEngine.Color(0.4118f,0.4118f,0.4118f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.9f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.1953f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.55f, -359.1f, 0),
				null,
				new UnityEngine.Vector3(1.1219f, 1.1219f, 1),
				new UnityEngine.Color(0.4275f,0.4275f,0.4275f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.85f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.207f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.55f, -361.1f, 0),
				null,
				new UnityEngine.Vector3(1.1259f, 1.1259f, 1),
				new UnityEngine.Color(0.4392f,0.4431f,0.4431f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.8f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.2188f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(640.55f, -362.05f, 0),
				null,
				new UnityEngine.Vector3(1.1298f, 1.1298f, 1),
				new UnityEngine.Color(0.4549f,0.4588f,0.4588f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.7f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.2305f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641.55f, -363.1f, 0),
				null,
				new UnityEngine.Vector3(1.1337f, 1.1337f, 1),
				new UnityEngine.Color(0.4667f,0.4706f,0.4706f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.65f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.2461f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(638.6f, -359.55f, 0),
				null,
				new UnityEngine.Vector3(1.1376f, 1.1376f, 1),
				new UnityEngine.Color(0.4824f,0.4863f,0.4863f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.6f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.2578f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(635.6f, -356.1f, 0),
				null,
				new UnityEngine.Vector3(1.1416f, 1.1416f, 1),
				new UnityEngine.Color(0.4941f,0.502f,0.502f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.5f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.2734f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(637.7f, -361.55f, 0),
				null,
				new UnityEngine.Vector3(1.1455f, 1.1455f, 1),
				new UnityEngine.Color(0.5098f,0.5176f,0.5176f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.45f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.2891f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.65f, -367.05f, 0),
				null,
				new UnityEngine.Vector3(1.1494f, 1.1494f, 1),
				new UnityEngine.Color(0.5216f,0.5294f,0.5294f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.35f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.3008f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(640.65f, -360.55f, 0),
				null,
				new UnityEngine.Vector3(1.1534f, 1.1534f, 1),
				new UnityEngine.Color(0.5373f,0.5451f,0.5451f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.3f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.3164f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641.65f, -354.05f, 0),
				null,
				new UnityEngine.Vector3(1.1573f, 1.1573f, 1),
				new UnityEngine.Color(0.5529f,0.5608f,0.5608f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.2f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.332f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641.7f, -360.6f, 0),
				null,
				new UnityEngine.Vector3(1.1612f, 1.1612f, 1),
				new UnityEngine.Color(0.5686f,0.5765f,0.5765f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.1f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.3516f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641.7f, -367.1f, 0),
				null,
				new UnityEngine.Vector3(1.1651f, 1.1651f, 1),
				new UnityEngine.Color(0.5804f,0.5882f,0.5882f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -358.05f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.3672f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(640.7f, -359.65f, 0),
				null,
				new UnityEngine.Vector3(1.169f, 1.169f, 1),
				new UnityEngine.Color(0.5961f,0.6039f,0.6039f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -357.95f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.3828f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.7f, -352.15f, 0),
				null,
				new UnityEngine.Vector3(1.173f, 1.173f, 1),
				new UnityEngine.Color(0.6078f,0.6157f,0.6157f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -357.85f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.3984f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641.75f, -360.2f, 0),
				null,
				new UnityEngine.Vector3(1.1769f, 1.1769f, 1),
				new UnityEngine.Color(0.6235f,0.6314f,0.6314f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -357.75f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.418f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(643.75f, -368.15f, 0),
				null,
				new UnityEngine.Vector3(1.1808f, 1.1808f, 1),
				new UnityEngine.Color(0.6392f,0.6471f,0.6471f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -357.7f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.4375f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(644.8f, -362.15f, 0),
				null,
				new UnityEngine.Vector3(1.1848f, 1.1848f, 1),
				new UnityEngine.Color(0.6549f,0.6627f,0.6627f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -357.6f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.4531f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(645.75f, -356.15f, 0),
				null,
				new UnityEngine.Vector3(1.1887f, 1.1887f, 1),
				new UnityEngine.Color(0.6667f,0.6745f,0.6745f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -357.5f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.4727f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(640.8f, -360.2f, 0),
				null,
				new UnityEngine.Vector3(1.1926f, 1.1926f, 1),
				new UnityEngine.Color(0.6824f,0.6902f,0.6902f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -357.4f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.4922f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(635.8f, -364.15f, 0),
				null,
				new UnityEngine.Vector3(1.1965f, 1.1965f, 1),
				new UnityEngine.Color(0.698f,0.7059f,0.7059f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -357.3f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.5117f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(635.35f, -359.15f, 0),
				null,
				new UnityEngine.Vector3(1.2005f, 1.2005f, 1),
				new UnityEngine.Color(0.7137f,0.7216f,0.7216f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -357.2f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.5313f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(634.75f, -354.15f, 0),
				null,
				new UnityEngine.Vector3(1.2044f, 1.2044f, 1),
				new UnityEngine.Color(0.7294f,0.7373f,0.7373f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -357.1f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.5508f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.15f, -361.15f, 0),
				null,
				new UnityEngine.Vector3(1.2083f, 1.2083f, 1),
				new UnityEngine.Color(0.7451f,0.7529f,0.7529f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -357f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.5703f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(643.65f, -368.15f, 0),
				null,
				new UnityEngine.Vector3(1.2122f, 1.2122f, 1),
				new UnityEngine.Color(0.7569f,0.7647f,0.7647f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -356.9f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.5938f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(642.75f, -360.15f, 0),
				null,
				new UnityEngine.Vector3(1.2162f, 1.2162f, 1),
				new UnityEngine.Color(0.7725f,0.7804f,0.7804f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -356.75f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.6133f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641.7f, -352.15f, 0),
				null,
				new UnityEngine.Vector3(1.2201f, 1.2201f, 1),
				new UnityEngine.Color(0.7882f,0.7961f,0.7961f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -356.65f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.6367f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(642.25f, -359.15f, 0),
				null,
				new UnityEngine.Vector3(1.224f, 1.224f, 1),
				new UnityEngine.Color(0.8039f,0.8118f,0.8118f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -356.55f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.6602f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(642.65f, -366.1f, 0),
				null,
				new UnityEngine.Vector3(1.2279f, 1.2279f, 1),
				new UnityEngine.Color(0.8157f,0.8235f,0.8235f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -356.45f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.6797f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(637.7f, -360.05f, 0),
				null,
				new UnityEngine.Vector3(1.2319f, 1.2319f, 1),
				new UnityEngine.Color(0.8314f,0.8392f,0.8392f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -356.3f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.7031f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(632.7f, -354.1f, 0),
				null,
				new UnityEngine.Vector3(1.2358f, 1.2358f, 1),
				new UnityEngine.Color(0.8471f,0.8549f,0.8549f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -356.2f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.7266f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(638.65f, -361.05f, 0),
				null,
				new UnityEngine.Vector3(1.2397f, 1.2397f, 1),
				new UnityEngine.Color(0.8627f,0.8706f,0.8706f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -356.05f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.75f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(644.65f, -368.1f, 0),
				null,
				new UnityEngine.Vector3(1.2436f, 1.2436f, 1),
				new UnityEngine.Color(0.8745f,0.8824f,0.8824f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -355.95f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.7734f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(645.7f, -359.1f, 0),
				null,
				new UnityEngine.Vector3(1.2475f, 1.2475f, 1),
				new UnityEngine.Color(0.8902f,0.898f,0.898f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -355.85f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.8008f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(646.6f, -350.1f, 0),
				null,
				new UnityEngine.Vector3(1.2515f, 1.2515f, 1),
				new UnityEngine.Color(0.9059f,0.9137f,0.9137f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -355.7f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.8242f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641.1f, -358.6f, 0),
				null,
				new UnityEngine.Vector3(1.2554f, 1.2554f, 1),
				new UnityEngine.Color(0.9216f,0.9294f,0.9294f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -355.55f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.8477f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(635.5f, -367.1f, 0),
				null,
				new UnityEngine.Vector3(1.2593f, 1.2593f, 1),
				new UnityEngine.Color(0.9333f,0.9412f,0.9412f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -355.45f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.875f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(637.05f, -367.1f, 0),
				null,
				new UnityEngine.Vector3(1.2633f, 1.2633f, 1),
				new UnityEngine.Color(0.949f,0.9569f,0.9569f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -355.3f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.9023f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(638.55f, -367.1f, 0),
				null,
				new UnityEngine.Vector3(1.2672f, 1.2672f, 1),
				new UnityEngine.Color(0.9647f,0.9725f,0.9725f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -355.15f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.9258f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(640.1f, -359.1f, 0),
				null,
				new UnityEngine.Vector3(1.2711f, 1.2711f, 1),
				new UnityEngine.Color(0.9804f,0.9882f,0.9882f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -355.05f, 0),
				null,
				null,
				new UnityEngine.Color(1,1,1,0.9531f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(641.5f, -351.1f, 0),
				new UnityEngine.Vector3(0, 0, 0),
				new UnityEngine.Vector3(1.275f, 1.275f, 1),
				new UnityEngine.Color(0.9922f,1f,1f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(639.95f, -354.9f, 0),
				new UnityEngine.Vector3(0, 0, 0),
				new UnityEngine.Vector3(1, 1, 1),
				new UnityEngine.Color(1,1,1,0.9805f)
			)
		}
		,
		new FrameInTransform[]{

		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -50.8f, 0),
				new UnityEngine.Vector3(0, 0, 0),
				new UnityEngine.Vector3(1, 1, 1),
				new UnityEngine.Color(0f,0f,0f,1f)
			),
			new FrameInTransform(
				"rays", 
				new UnityEngine.Vector3(613.95f, 141.05f, 0),
				new UnityEngine.Vector3(0, 0, 0),
				new UnityEngine.Vector3(1, 1, 1),
				new UnityEngine.Color(1,1,1,0.9805f)
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -46.8f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -34.8f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, -14.8f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, 13.2f, 0),
				null,
				null,
				null
			)
		}
		,
		new FrameInTransform[]{
			new FrameInTransform(
				"bar", 
				new UnityEngine.Vector3(639.5f, 49.2f, 0),
				null,
				null,
				null
			)
		}
		};
	// Most entries are null, and both Instruction objects take "event" as their first argument.
	// "stop" follows fourteen nulls, which puts it at index 14: the frame where the bar first
	// settles at y -50.8 with full transforms, one index before the "pop" label. "pop" is followed
	// by seven nulls, so it sits eight places from the end of the array. Moving either entry
	// changes which frame carries the event.
	instructions=new Instruction[]{
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		new Instruction ("event","stop")
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		new Instruction ("event","pop")
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		, 
		null
		};
	// Maps each label to the zero-based frame index where its segment starts. "show" at 0 begins
	// the drop from y 49.2, "pop" at 15 begins the white scale flash, and "hide" at 163 begins the
	// reset to y -50.8 and the rise back to 49.2. The keys use the default string comparer, so a
	// lookup must match the exact case.
	labels=new System.Collections.Generic.Dictionary<string, int>{{"show",0},
	{"pop",15},
	{"hide",163},
	};
	}}
