/*
 * Builds the data for one fixed animation: getFile fills the inherited frames, instructions and
 * labels fields, and nothing in this class reads them back or steps through them. frames is a
 * jagged array. Each outer slot holds zero or more FrameInTransform entries. Each entry names one
 * of four targets ("finish", "sparkle", "token", "circle") and passes a position, rotation and
 * scale as nullable Vector3 and a tint as nullable Color, any of which may be null. instructions
 * is a sparse 280-slot array holding two named events, and labels maps two names to integer
 * positions. UnityEngine supplies the Vector3 and Color types used throughout.
 */
using UnityEngine;

/// <summary>
/// Carries no state of its own. frames, instructions and labels are not declared here, so they come
/// from Timeline, and this subclass differs only in the data getFile writes into them. Every target
/// name, instruction kind and label is a plain string literal, so a misspelling still compiles and
/// the compiler checks it against nothing.
/// </summary>
public class timeline_sc_finish : Timeline
{
	/// <summary>
	/// Empty body. C# still runs the parameterless Timeline constructor before it, so any setup
	/// there happens on construction. Nothing here calls getFile, so the three fields stay as
	/// Timeline leaves them until getFile is called.
	/// </summary>
	public timeline_sc_finish()
	{
	}

	/// <summary>
	/// Assigns brand-new objects to frames, instructions and labels on each call instead of adding
	/// to existing ones, so a second call yields the same content. Later slots restate end values.
	/// Token spins from -52.6514 through -161.2151 to 172.7278, unwinds to 0 and shrinks to 0.5,
	/// and sparkle and circle fade to alpha 0. After that, two identical slots reassert finish at
	/// (640, 88.05) scale 0.0445, token at (640, 45.05) scale 1, sparkle scale 1.2762 and circle
	/// scale 4.7729. Changing one of those end values leaves these copies differing unless they are
	/// edited too.
	/// </summary>
	protected override void getFile()
	{
		// Outer index is the slot number. Each inner array lists only the targets given values in
		// that slot, and many slots are empty. Every color here has zero red, green and blue and
		// varies only alpha. Every rotation turns only about z, and every scale keeps z at 1. Slot
		// 0 sets all four targets outright, with token at scale (0,0,1) and alpha 0. "finish" then
		// fades through alpha 0, 0.25 and 1 near scale 8.48. It shrinks through 8.4023, 8.0881,
		// 7.3994, 6.1705 and 4.1664 to 1, dips to 0.8806 and settles at 1.
		this.frames = new FrameInTransform[][]
		{
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, 66.15f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(1f, 1f, 1f)), new Color?(new Color(0f, 0f, 0f, 1f))),
				new FrameInTransform("sparkle", new Vector3?(new Vector3(644.05f, 165.2f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(1f, 1f, 1f)), new Color?(new Color(0f, 0f, 0f, 1f))),
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -353.9f, 0f)), null, new Vector3?(new Vector3(0f, 0f, 1f)), new Color?(new Color(0f, 0f, 0f, 0f))),
				new FrameInTransform("circle", new Vector3?(new Vector3(640.55f, 160.65f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(1f, 1f, 1f)), new Color?(new Color(0f, 0f, 0f, 1f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, -311.7f, 0f)), null, new Vector3?(new Vector3(8.4776f, 8.4776f, 1f)), new Color?(new Color(0f, 0f, 0f, 0f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, -311.85f, 0f)), null, new Vector3?(new Vector3(8.4781f, 8.4781f, 1f)), new Color?(new Color(0f, 0f, 0f, 0.25f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, -311.7f, 0f)), null, new Vector3?(new Vector3(8.4776f, 8.4776f, 1f)), new Color?(new Color(0f, 0f, 0f, 1f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(639.95f, -312.2f, 0f)), null, new Vector3?(new Vector3(8.4023f, 8.4023f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, -313.5f, 0f)), null, new Vector3?(new Vector3(8.0881f, 8.0881f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, -316.2f, 0f)), null, new Vector3?(new Vector3(7.3994f, 7.3994f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, -321.15f, 0f)), null, new Vector3?(new Vector3(6.1705f, 6.1705f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, -329.25f, 0f)), null, new Vector3?(new Vector3(4.1664f, 4.1664f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, -341.95f, 0f)), null, new Vector3?(new Vector3(1f, 1f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(0.9286f, 0.9286f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(0.8989f, 0.8989f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(0.8848f, 0.8848f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(0.8806f, 0.8806f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(639.95f, -341.95f, 0f)), null, new Vector3?(new Vector3(0.8912f, 0.8912f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, -341.95f, 0f)), null, new Vector3?(new Vector3(0.9328f, 0.9328f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.0441f, 1.0441f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640.05f, -341.95f, 0f)), null, new Vector3?(new Vector3(1.0239f, 1.0239f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, -341.95f, 0f)), null, new Vector3?(new Vector3(1.0038f, 1.0038f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(0.9836f, 0.9836f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(0.9862f, 0.9862f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1f, 1f, 1f)), null)
			},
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
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.0313f, 1.0313f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.0605f, 1.0605f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.0875f, 1.0875f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.1123f, 1.1123f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.135f, 1.135f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.1555f, 1.1555f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.1739f, 1.1739f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.1901f, 1.1901f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.2042f, 1.2042f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.216f, 1.216f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.2258f, 1.2258f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.2333f, 1.2333f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.2387f, 1.2387f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.242f, 1.242f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.243f, 1.243f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.2314f, 1.2314f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.196f, 1.196f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.1354f, 1.1354f, 1f)), null),
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -353.9f, 0f)), null, new Vector3?(new Vector3(11.6467f, 11.6467f, 1f)), new Color?(new Color(0f, 0f, 0f, 0f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(1.0476f, 1.0476f, 1f)), null),
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -353.75f, 0f)), null, new Vector3?(new Vector3(11.1797f, 11.1797f, 1f)), new Color?(new Color(0f, 0f, 0f, 0.5f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640.05f, -341.95f, 0f)), null, new Vector3?(new Vector3(0.9297f, 0.9297f, 1f)), null),
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -353.9f, 0f)), null, new Vector3?(new Vector3(10.7124f, 10.7124f, 1f)), new Color?(new Color(0f, 0f, 0f, 1f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, -341.95f, 0f)), null, new Vector3?(new Vector3(0.7776f, 0.7776f, 1f)), null),
				new FrameInTransform("token", new Vector3?(new Vector3(640.1f, -354.15f, 0f)), new Vector3?(new Vector3(0f, 0f, -52.6514f)), new Vector3?(new Vector3(9.2054f, 9.2054f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(0.5855f, 0.5855f, 1f)), null),
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -354.4f, 0f)), new Vector3?(new Vector3(0f, 0f, -95.2579f)), new Vector3?(new Vector3(8.0077f, 8.0077f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(0.3452f, 0.3452f, 1f)), null),
				new FrameInTransform("token", new Vector3?(new Vector3(640.15f, -354.65f, 0f)), new Vector3?(new Vector3(0f, 0f, -130.8629f)), new Vector3?(new Vector3(6.9886f, 6.9886f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", null, null, new Vector3?(new Vector3(0.0445f, 0.0445f, 1f)), null),
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -354.85f, 0f)), new Vector3?(new Vector3(0f, 0f, -161.2151f)), new Vector3?(new Vector3(6.1339f, 6.1339f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, 88.05f, 0f)), null, null, null),
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355f, 0f)), new Vector3?(new Vector3(0f, 0f, 172.7278f)), new Vector3?(new Vector3(5.3964f, 5.3964f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.15f, 0f)), new Vector3?(new Vector3(0f, 0f, 149.9333f)), new Vector3?(new Vector3(4.7464f, 4.7464f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(639.95f, -355.2f, 0f)), new Vector3?(new Vector3(0f, 0f, 130.0777f)), new Vector3?(new Vector3(4.1813f, 4.1813f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.3f, 0f)), new Vector3?(new Vector3(0f, 0f, 112.3335f)), new Vector3?(new Vector3(3.6864f, 3.6864f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.35f, 0f)), new Vector3?(new Vector3(0f, 0f, 97.0036f)), new Vector3?(new Vector3(3.2508f, 3.2508f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(639.95f, -355.4f, 0f)), new Vector3?(new Vector3(0f, 0f, 83.4568f)), new Vector3?(new Vector3(2.863f, 2.863f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(639.95f, -355.5f, 0f)), new Vector3?(new Vector3(0f, 0f, 71.23f)), new Vector3?(new Vector3(2.5187f, 2.5187f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.6f, 0f)), new Vector3?(new Vector3(0f, 0f, 60.6588f)), new Vector3?(new Vector3(2.2153f, 2.2153f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", null, new Vector3?(new Vector3(0f, 0f, 51.1493f)), new Vector3?(new Vector3(1.9476f, 1.9476f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", null, new Vector3?(new Vector3(0f, 0f, 42.857f)), new Vector3?(new Vector3(1.7125f, 1.7125f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.65f, 0f)), new Vector3?(new Vector3(0f, 0f, 35.5802f)), new Vector3?(new Vector3(1.5064f, 1.5064f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.75f, 0f)), new Vector3?(new Vector3(0f, 0f, 29.0914f)), new Vector3?(new Vector3(1.3266f, 1.3266f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", null, new Vector3?(new Vector3(0f, 0f, 23.5721f)), new Vector3?(new Vector3(1.1703f, 1.1703f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(639.95f, -355.8f, 0f)), new Vector3?(new Vector3(0f, 0f, 18.8154f)), new Vector3?(new Vector3(1.0354f, 1.0354f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", null, new Vector3?(new Vector3(0f, 0f, 14.7842f)), new Vector3?(new Vector3(0.9205f, 0.9205f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.85f, 0f)), new Vector3?(new Vector3(0f, 0f, 11.2938f)), new Vector3?(new Vector3(0.8229f, 0.8229f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", null, new Vector3?(new Vector3(0f, 0f, 8.5142f)), new Vector3?(new Vector3(0.7419f, 0.7419f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -355.85f, 0f)), new Vector3?(new Vector3(0f, 0f, 6.0431f)), new Vector3?(new Vector3(0.6754f, 0.6754f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(639.95f, -355.9f, 0f)), new Vector3?(new Vector3(0f, 0f, 4.2655f)), new Vector3?(new Vector3(0.6221f, 0.6221f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.9f, 0f)), new Vector3?(new Vector3(0f, 0f, 2.7771f)), new Vector3?(new Vector3(0.5805f, 0.5805f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(639.95f, -355.9f, 0f)), new Vector3?(new Vector3(0f, 0f, 1.5698f)), new Vector3?(new Vector3(0.5493f, 0.5493f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.85f, 0f)), new Vector3?(new Vector3(0f, 0f, 0.799f)), new Vector3?(new Vector3(0.5274f, 0.5274f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.9f, 0f)), new Vector3?(new Vector3(0f, 0f, 0.2911f)), new Vector3?(new Vector3(0.5128f, 0.5128f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", null, new Vector3?(new Vector3(0f, 0f, 0.0367f)), new Vector3?(new Vector3(0.5046f, 0.5046f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", null, new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(0.501f, 0.501f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", null, null, new Vector3?(new Vector3(0.5f, 0.5f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.8f, 0f)), null, new Vector3?(new Vector3(0.6563f, 0.6563f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.4f, 0f)), null, new Vector3?(new Vector3(1.125f, 1.125f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -354.8f, 0f)), null, new Vector3?(new Vector3(1.9062f, 1.9062f, 1f)), null),
				new FrameInTransform("circle", new Vector3?(new Vector3(640.55f, -355.45f, 0f)), null, new Vector3?(new Vector3(0.3783f, 0.3783f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, 88.05f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(0.0445f, 0.0445f, 1f)), new Color?(new Color(0f, 0f, 0f, 1f))),
				new FrameInTransform("sparkle", new Vector3?(new Vector3(659.85f, -314.2f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(4.5599f, 4.5599f, 1f)), new Color?(new Color(0f, 0f, 0f, 1f))),
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -353.9f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(2.9999f, 2.9999f, 1f)), new Color?(new Color(0f, 0f, 0f, 1f))),
				new FrameInTransform("circle", new Vector3?(new Vector3(640.55f, -355.45f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(1.8219f, 1.8219f, 1f)), new Color?(new Color(0f, 0f, 0f, 0.6719f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", new Vector3?(new Vector3(657.75f, -321.6f, 0f)), new Vector3?(new Vector3(0f, 0f, -131.8558f)), new Vector3?(new Vector3(3.3518f, 3.3518f, 1f)), null),
				new FrameInTransform("token", new Vector3?(new Vector3(639.95f, -354.6f, 0f)), null, new Vector3?(new Vector3(2.4433f, 2.4433f, 1f)), null),
				new FrameInTransform("circle", new Vector3?(new Vector3(640.55f, -355.5f, 0f)), null, new Vector3?(new Vector3(2.6813f, 2.6813f, 1f)), new Color?(new Color(0f, 0f, 0f, 0.4766f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", new Vector3?(new Vector3(656.65f, -325.75f, 0f)), new Vector3?(new Vector3(0f, 0f, 153.2095f)), new Vector3?(new Vector3(2.6704f, 2.6704f, 1f)), null),
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.25f, 0f)), null, new Vector3?(new Vector3(1.8866f, 1.8866f, 1f)), null),
				new FrameInTransform("circle", null, null, new Vector3?(new Vector3(3.2802f, 3.2802f, 1f)), new Color?(new Color(0f, 0f, 0f, 0.3398f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", new Vector3?(new Vector3(655.9f, -328.55f, 0f)), new Vector3?(new Vector3(0f, 0f, 103.0289f)), new Vector3?(new Vector3(2.2148f, 2.2148f, 1f)), null),
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.9f, 0f)), null, new Vector3?(new Vector3(1.33f, 1.33f, 1f)), null),
				new FrameInTransform("circle", null, null, new Vector3?(new Vector3(3.7212f, 3.7212f, 1f)), new Color?(new Color(0f, 0f, 0f, 0.2383f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", new Vector3?(new Vector3(655.3f, -330.6f, 0f)), new Vector3?(new Vector3(0f, 0f, 67.7122f)), new Vector3?(new Vector3(1.8916f, 1.8916f, 1f)), null),
				new FrameInTransform("circle", null, null, new Vector3?(new Vector3(4.0529f, 4.0529f, 1f)), new Color?(new Color(0f, 0f, 0f, 0.1641f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", new Vector3?(new Vector3(654.9f, -332f, 0f)), new Vector3?(new Vector3(0f, 0f, 42.3845f)), new Vector3?(new Vector3(1.6606f, 1.6606f, 1f)), null),
				new FrameInTransform("circle", null, null, new Vector3?(new Vector3(4.3028f, 4.3028f, 1f)), new Color?(new Color(0f, 0f, 0f, 0.1055f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", new Vector3?(new Vector3(654.65f, -333.1f, 0f)), new Vector3?(new Vector3(0f, 0f, 24.564f)), new Vector3?(new Vector3(1.499f, 1.499f, 1f)), null),
				new FrameInTransform("circle", new Vector3?(new Vector3(640.55f, -355.45f, 0f)), null, new Vector3?(new Vector3(4.488f, 4.488f, 1f)), new Color?(new Color(0f, 0f, 0f, 0.0664f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", new Vector3?(new Vector3(654.5f, -333.75f, 0f)), new Vector3?(new Vector3(0f, 0f, 12.5225f)), new Vector3?(new Vector3(1.3898f, 1.3898f, 1f)), null),
				new FrameInTransform("circle", new Vector3?(new Vector3(640.6f, -355.45f, 0f)), null, new Vector3?(new Vector3(4.6203f, 4.6203f, 1f)), new Color?(new Color(0f, 0f, 0f, 0.0352f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", new Vector3?(new Vector3(654.4f, -334.1f, 0f)), new Vector3?(new Vector3(0f, 0f, 5.0098f)), new Vector3?(new Vector3(1.3218f, 1.3218f, 1f)), null),
				new FrameInTransform("circle", new Vector3?(new Vector3(640.55f, -355.5f, 0f)), null, new Vector3?(new Vector3(4.708f, 4.708f, 1f)), new Color?(new Color(0f, 0f, 0f, 0.0156f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", new Vector3?(new Vector3(654.25f, -334.3f, 0f)), new Vector3?(new Vector3(0f, 0f, 1.0289f)), new Vector3?(new Vector3(1.2864f, 1.2864f, 1f)), null),
				new FrameInTransform("circle", null, null, new Vector3?(new Vector3(4.7573f, 4.7573f, 1f)), new Color?(new Color(0f, 0f, 0f, 0.0039f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", new Vector3?(new Vector3(654.25f, -334.4f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(1.2762f, 1.2762f, 1f)), null),
				new FrameInTransform("circle", new Vector3?(new Vector3(640.55f, -355.45f, 0f)), null, new Vector3?(new Vector3(4.7729f, 4.7729f, 1f)), new Color?(new Color(0f, 0f, 0f, 0f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", new Vector3?(new Vector3(654.25f, -334.45f, 0f)), null, null, new Color?(new Color(0f, 0f, 0f, 0.9883f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", null, null, null, new Color?(new Color(0f, 0f, 0f, 0.9609f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", null, null, null, new Color?(new Color(0f, 0f, 0f, 0.9102f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", null, null, null, new Color?(new Color(0f, 0f, 0f, 0.8398f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", null, null, null, new Color?(new Color(0f, 0f, 0f, 0.75f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", null, null, null, new Color?(new Color(0f, 0f, 0f, 0.6406f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", null, null, null, new Color?(new Color(0f, 0f, 0f, 0.5117f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", null, null, null, new Color?(new Color(0f, 0f, 0f, 0.3594f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", null, null, null, new Color?(new Color(0f, 0f, 0f, 0.1914f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("sparkle", new Vector3?(new Vector3(654.25f, -334.4f, 0f)), null, null, new Color?(new Color(0f, 0f, 0f, 0f)))
			},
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
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.8f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.55f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -355.05f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -354.2f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -353f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -351.4f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -349.45f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -347.5f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -345.85f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -344.6f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -343.8f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -343.25f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -343f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -342.9f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -343f, 0f)), null, new Vector3?(new Vector3(1.3296f, 1.3296f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -343.5f, 0f)), null, new Vector3?(new Vector3(1.3284f, 1.3284f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -344.35f, 0f)), null, new Vector3?(new Vector3(1.3264f, 1.3264f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -345.55f, 0f)), null, new Vector3?(new Vector3(1.3234f, 1.3234f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -347.3f, 0f)), null, new Vector3?(new Vector3(1.3192f, 1.3192f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -349.45f, 0f)), null, new Vector3?(new Vector3(1.3139f, 1.3139f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -352.25f, 0f)), null, new Vector3?(new Vector3(1.3072f, 1.3072f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -355.6f, 0f)), null, new Vector3?(new Vector3(1.299f, 1.299f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -359.75f, 0f)), null, new Vector3?(new Vector3(1.289f, 1.289f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -364.6f, 0f)), null, new Vector3?(new Vector3(1.2772f, 1.2772f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -370.25f, 0f)), null, new Vector3?(new Vector3(1.2634f, 1.2634f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -376.7f, 0f)), null, new Vector3?(new Vector3(1.2476f, 1.2476f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -383.9f, 0f)), null, new Vector3?(new Vector3(1.23f, 1.23f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -391.8f, 0f)), null, new Vector3?(new Vector3(1.2108f, 1.2108f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -400.05f, 0f)), null, new Vector3?(new Vector3(1.1909f, 1.1909f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -408.25f, 0f)), null, new Vector3?(new Vector3(1.1709f, 1.1709f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -416.1f, 0f)), null, new Vector3?(new Vector3(1.1516f, 1.1516f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -423.45f, 0f)), null, new Vector3?(new Vector3(1.1338f, 1.1338f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -430.05f, 0f)), null, new Vector3?(new Vector3(1.1178f, 1.1178f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -435.8f, 0f)), null, new Vector3?(new Vector3(1.1037f, 1.1037f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -440.7f, 0f)), null, new Vector3?(new Vector3(1.0917f, 1.0917f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -444.9f, 0f)), null, new Vector3?(new Vector3(1.0816f, 1.0816f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -448.4f, 0f)), null, new Vector3?(new Vector3(1.0732f, 1.0732f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -451.2f, 0f)), null, new Vector3?(new Vector3(1.0663f, 1.0663f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -453.45f, 0f)), null, new Vector3?(new Vector3(1.0609f, 1.0609f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -455.15f, 0f)), null, new Vector3?(new Vector3(1.0567f, 1.0567f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -456.35f, 0f)), null, new Vector3?(new Vector3(1.0536f, 1.0536f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640.05f, -457.2f, 0f)), null, new Vector3?(new Vector3(1.0515f, 1.0515f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -457.7f, 0f)), null, new Vector3?(new Vector3(1.0504f, 1.0504f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -457.9f, 0f)), null, new Vector3?(new Vector3(1.05f, 1.05f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -457.55f, 0f)), null, new Vector3?(new Vector3(1.0484f, 1.0484f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -456.35f, 0f)), null, new Vector3?(new Vector3(1.0428f, 1.0428f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -453.65f, 0f)), null, new Vector3?(new Vector3(1.0304f, 1.0304f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -447.05f, 0f)), null, new Vector3?(new Vector3(1f, 1f, 1f)), null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -440.5f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -432.15f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -421.85f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -409.4f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -394.5f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -376.85f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -356.15f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -331.9f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -303.45f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -270f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -230.4f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -183f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -125.2f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, -52.35f, 0f)), null, null, null)
			},
			new FrameInTransform[]
			{
				new FrameInTransform("token", new Vector3?(new Vector3(640f, 45.05f, 0f)), null, null, null)
			},
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[0],
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, 88.05f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(0.0445f, 0.0445f, 1f)), new Color?(new Color(0f, 0f, 0f, 1f))),
				new FrameInTransform("sparkle", new Vector3?(new Vector3(654.25f, -334.4f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(1.2762f, 1.2762f, 1f)), new Color?(new Color(0f, 0f, 0f, 0f))),
				new FrameInTransform("token", new Vector3?(new Vector3(640f, 45.05f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(1f, 1f, 1f)), new Color?(new Color(0f, 0f, 0f, 1f))),
				new FrameInTransform("circle", new Vector3?(new Vector3(640.55f, -355.45f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(4.7729f, 4.7729f, 1f)), new Color?(new Color(0f, 0f, 0f, 0f)))
			},
			new FrameInTransform[]
			{
				new FrameInTransform("finish", new Vector3?(new Vector3(640f, 88.05f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(0.0445f, 0.0445f, 1f)), new Color?(new Color(0f, 0f, 0f, 1f))),
				new FrameInTransform("sparkle", new Vector3?(new Vector3(654.25f, -334.4f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(1.2762f, 1.2762f, 1f)), new Color?(new Color(0f, 0f, 0f, 0f))),
				new FrameInTransform("token", new Vector3?(new Vector3(640f, 45.05f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(1f, 1f, 1f)), new Color?(new Color(0f, 0f, 0f, 1f))),
				new FrameInTransform("circle", new Vector3?(new Vector3(640.55f, -355.45f, 0f)), new Vector3?(new Vector3(0f, 0f, 0f)), new Vector3?(new Vector3(4.7729f, 4.7729f, 1f)), new Color?(new Color(0f, 0f, 0f, 0f)))
			},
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
			new FrameInTransform[0]
		};
		// Holds 280 slots, valid indices 0 to 279. Array creation leaves every element null, and
		// only slots 108 and 279 are assigned below, so a reader walking this array meets null in
		// the other 278. The length is written as a separate number and is not derived from
		// frames, so adding or removing slots in the frames literal leaves it unchanged.
		this.instructions = new Instruction[280];
		// Slot 108 carries an instruction of kind "event" named "CamShake". Both arguments are
		// string literals, so neither is checked at compile time, and renaming either here has to
		// be matched wherever those strings are compared.
		this.instructions[108] = new Instruction("event", "CamShake");
		// Slot 279 is the last index the 280-slot array allows, and it carries the "stop" event.
		// Writing to index 280 would throw IndexOutOfRangeException at this assignment, so placing
		// this event later means raising the size in the array creation above as well.
		this.instructions[279] = new Instruction("event", "stop");
		// Creates a Dictionary with the default string comparer, which is ordinal and
		// case-sensitive, so keys such as "Show" or "finished " would not match the ones added
		// below. Because a new map is made here on each call, the Add calls that follow do not
		// meet keys left from an earlier call.
		this.labels = new System.Collections.Generic.Dictionary<string, int>();
		// Maps "show" to 0, the first slot of both frames and instructions. In frames, that slot
		// gives all four targets a full set of values. Add throws ArgumentException if the key is
		// already present, so each label name can be added only once per map.
		this.labels.Add("show", 0);
		// Maps "finished" to 278, one position before slot 279, where the "stop" event sits. Slot
		// 278 of instructions is itself null. The value is a bare number, and nothing here checks
		// it against the length of either array.
		this.labels.Add("finished", 278);
	}
}
