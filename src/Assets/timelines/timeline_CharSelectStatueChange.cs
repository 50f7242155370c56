/*
 * Builds the keyframe data for a two-part animation of four named objects. It fills three tables:
 * 108 rows of per-object position, rotation, scale and colour values, a 108-slot table of named
 * events keyed by the same row index, and two labels giving the row where each part begins. The
 * part labelled "add" runs from row 0 to a "stop" event at row 59. The part labelled "remove" runs
 * from row 62 to a "stop" event at row 107, and rows 60 and 61 are empty. The tables are linked
 * only by shared row numbers, so inserting, removing or reordering a row shifts every later event
 * and label.
 */
using System.Collections.Generic;
using UnityEngine;

// Contains a list of transforms for each frame of the animation
public partial class timeline_CharSelectStatueChange : Timeline {

	/// <summary>
	/// Overrides the Timeline member of the same name and fills this instance's frames,
	/// instructions and labels, creating each one anew on every call. Calling it again therefore
	/// replaces the earlier data instead of merging with it. In particular, the dictionary is
	/// rebuilt, so the two Add calls below never meet keys left from a previous call and cannot
	/// throw for duplicates. The method reads no input and has no branches, so it produces the same
	/// tables each time.
	/// </summary>
	protected override void getFile() {
		// The local refers to this same instance, so the later assignment timeline.frames = frames
		// sets this object's own frames member, not that of another timeline.
		timeline_CharSelectStatueChange timeline = this;
		// The outer index is the row number, 0 to 107. The declared size 108 must equal the number
		// of rows written or the initializer does not compile, and it also matches the instruction
		// table's length. Each row holds zero to four entries, naming inside, join_txt, beam or
		// rays in that relative order. Each name is followed by position, rotation, scale and
		// colour, and the constructor accepts null in those four places. Only z rotation is ever
		// non-zero, positions have z 0, scales have z 1.0, and each colour has equal red, green
		// and blue.
		FrameInTransform[][] frames = new FrameInTransform[108][] {
			new FrameInTransform[4] {
				new FrameInTransform("inside", new Vector3(0.0f, 4.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 103.65f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 76.45f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.9332f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f)),
				new FrameInTransform("rays", new Vector3(7.45f, -2.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.3993f, 0.3993f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f))
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(0.0f, 17.95f, 0.0f), null, new Vector3(1.2977f, 0.8079f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.0f, 55.4f, 0.0f), null, new Vector3(1.0667f, 0.828f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 101.15f, 0.0f), null, new Vector3(0.9583f, 0.9583f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.918f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.0f, 70.5f, 0.0f), null, new Vector3(0.9738f, 0.8361f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 98.65f, 0.0f), null, new Vector3(0.9167f, 0.9167f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.832f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.0f, 78.85f, 0.0f), null, new Vector3(0.9223f, 0.8405f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 96.15f, 0.0f), null, new Vector3(0.875f, 0.875f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.75f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.0f, 83.95f, 0.0f), null, new Vector3(0.8909f, 0.8433f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 93.65f, 0.0f), null, new Vector3(0.8333f, 0.8333f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.668f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.0f, 87.1f, 0.0f), null, new Vector3(0.8712f, 0.845f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 91.15f, 0.0f), null, new Vector3(0.7917f, 0.7917f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.582f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.0f, 89.05f, 0.0f), null, new Vector3(0.8589f, 0.846f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 88.65f, 0.0f), null, new Vector3(0.75f, 0.75f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.5f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.0f, 90.25f, 0.0f), null, new Vector3(0.8517f, 0.8467f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 86.15f, 0.0f), null, new Vector3(0.7083f, 0.7083f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.418f))
			},
			new FrameInTransform[4] {
				new FrameInTransform("inside", new Vector3(0.0f, 90.85f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.8481f, 0.847f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 83.65f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.6667f, 0.6667f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.332f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 76.45f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 0.9332f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, 14.9997f), new Vector3(0.7309f, 0.7309f, 1.0f), new Color())
			},
			new FrameInTransform[4] {
				new FrameInTransform("inside", new Vector3(0.0f, 91.0f, 0.0f), null, new Vector3(0.8471f, 0.8471f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 81.15f, 0.0f), null, new Vector3(0.625f, 0.625f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.25f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 90.4f, 0.0f), null, new Vector3(0.152f, 0.964f, 1.0f), null),
				new FrameInTransform("rays", new Vector3(3.5f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, 6.5441f), new Vector3(1.1682f, 1.1682f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.5508f))
			},
			new FrameInTransform[4] {
				new FrameInTransform("inside", new Vector3(-2.45f, 95.6f, 0.0f), new Vector3(0.0f, 0.0f, 0.0009f), new Vector3(0.9993f, 0.6965f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 78.65f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.5833f, 0.5833f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.168f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 88.8f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.2585f, 0.9652f, 1.0f), new Color(0.0003f, 0.0003f, 0.0003f, 0.1367f)),
				new FrameInTransform("rays", new Vector3(3.45f, 87.95f, 0.0f), new Vector3(0.0f, 0.0f, 3.2566f), new Vector3(1.3432f, 1.3432f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.7773f))
			},
			new FrameInTransform[4] {
				new FrameInTransform("inside", new Vector3(-1.25f, 93.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.1249f, 1.0119f, 1.0f), new Color(0.5f, 0.5f, 0.5f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 76.15f, 0.0f), null, new Vector3(0.5417f, 0.5417f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.082f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 87.6f, 0.0f), null, new Vector3(0.3405f, 0.9661f, 1.0f), new Color(0.0005f, 0.0005f, 0.0005f, 0.2422f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.5188f, 1.5188f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f))
			},
			new FrameInTransform[4] {
				new FrameInTransform("inside", new Vector3(-0.15f, 90.4f, 0.0f), null, new Vector3(1.2506f, 1.3272f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 73.65f, 0.0f), null, new Vector3(0.5f, 0.5f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 86.6f, 0.0f), null, new Vector3(0.4077f, 0.9669f, 1.0f), new Color(0.0006f, 0.0006f, 0.0006f, 0.3281f)),
				new FrameInTransform("rays", new Vector3(3.5f, 87.95f, 0.0f), new Vector3(0.0f, 0.0f, -0.2894f), new Vector3(1.5372f, 1.5372f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.918f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.25f, 82.2f, 0.0f), null, new Vector3(1.0746f, 1.0972f, 1.0f), new Color(0.8471f, 0.8471f, 0.8471f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 85.8f, 0.0f), null, new Vector3(0.4647f, 0.9675f, 1.0f), new Color(0.0008f, 0.0008f, 0.0008f, 0.3984f)),
				new FrameInTransform("rays", null, new Vector3(0.0f, 0.0f, -0.7623f), new Vector3(1.5547f, 1.5547f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.8398f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.4f, 79.85f, 0.0f), null, new Vector3(1.0243f, 1.0316f, 1.0f), new Color(0.8039f, 0.8039f, 0.8039f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 85.05f, 0.0f), null, new Vector3(0.514f, 0.968f, 1.0f), new Color(0.0009f, 0.0009f, 0.0009f, 0.4609f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -1.0429f), new Vector3(1.5715f, 1.5715f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.7656f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.45f, 78.9f, 0.0f), null, new Vector3(1.0045f, 1.0057f, 1.0f), new Color(0.7882f, 0.7882f, 0.7882f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 84.35f, 0.0f), null, new Vector3(0.5574f, 0.9685f, 1.0f), new Color(0.001f, 0.001f, 0.001f, 0.5156f)),
				new FrameInTransform("rays", new Vector3(3.5f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -1.5078f), new Vector3(1.5874f, 1.5874f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.6953f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 78.8f, 0.0f), null, new Vector3(1.0f, 0.9998f, 1.0f), new Color(0.7843f, 0.7843f, 0.7843f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 83.8f, 0.0f), null, new Vector3(0.596f, 0.9689f, 1.0f), new Color(0.0011f, 0.0011f, 0.0011f, 0.5664f)),
				new FrameInTransform("rays", new Vector3(3.5f, 87.95f, 0.0f), new Vector3(0.0f, 0.0f, -1.7794f), new Vector3(1.6027f, 1.6027f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.625f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 78.75f, 0.0f), null, null, new Color(0.7765f, 0.7765f, 0.7765f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 83.35f, 0.0f), null, new Vector3(0.6306f, 0.9693f, 1.0f), new Color(0.0012f, 0.0012f, 0.0012f, 0.6094f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -2.0475f), new Vector3(1.6171f, 1.6171f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.5625f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 78.6f, 0.0f), null, null, new Color(0.749f, 0.749f, 0.749f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 82.9f, 0.0f), null, new Vector3(0.6617f, 0.9697f, 1.0f), new Color(0.0013f, 0.0013f, 0.0013f, 0.6523f)),
				new FrameInTransform("rays", new Vector3(3.5f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -2.3103f), new Vector3(1.6308f, 1.6308f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.5f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 78.2f, 0.0f), null, null, new Color(0.6627f, 0.6627f, 0.6627f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.05f, 82.4f, 0.0f), null, new Vector3(0.6899f, 0.97f, 1.0f), new Color(0.0013f, 0.0013f, 0.0013f, 0.6875f)),
				new FrameInTransform("rays", null, new Vector3(0.0f, 0.0f, -2.757f), new Vector3(1.6436f, 1.6436f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.4453f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 76.8f, 0.0f), null, null, new Color(0.3922f, 0.3922f, 0.3922f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 82.1f, 0.0f), null, new Vector3(0.7155f, 0.9703f, 1.0f), new Color(0.0014f, 0.0014f, 0.0014f, 0.7188f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -3.0126f), new Vector3(1.6557f, 1.6557f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.3906f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 76.75f, 0.0f), new Vector3(0.0f, 0.0f, 0.0009f), null, null),
				new FrameInTransform("beam", new Vector3(-2.0f, 81.7f, 0.0f), null, new Vector3(0.7388f, 0.9705f, 1.0f), new Color(0.0015f, 0.0015f, 0.0015f, 0.75f)),
				new FrameInTransform("rays", new Vector3(3.5f, 88.05f, 0.0f), new Vector3(0.0f, 0.0f, -3.2636f), new Vector3(1.667f, 1.667f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.3398f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 76.65f, 0.0f), new Vector3(0.0f, 0.0f, 0.0044f), null, null),
				new FrameInTransform("beam", new Vector3(-2.0f, 81.45f, 0.0f), null, new Vector3(0.7601f, 0.9708f, 1.0f), new Color(0.0015f, 0.0015f, 0.0015f, 0.7773f)),
				new FrameInTransform("rays", new Vector3(3.45f, 87.95f, 0.0f), new Vector3(0.0f, 0.0f, -3.5093f), new Vector3(1.6775f, 1.6775f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.293f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 76.4f, 0.0f), new Vector3(0.0f, 0.0f, 0.0131f), null, new Color(0.3882f, 0.3882f, 0.3882f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 81.1f, 0.0f), null, new Vector3(0.7795f, 0.971f, 1.0f), new Color(0.0016f, 0.0016f, 0.0016f, 0.8008f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -3.7513f), new Vector3(1.6873f, 1.6873f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.25f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.45f, 75.95f, 0.0f), new Vector3(0.0f, 0.0f, 0.0262f), new Vector3(1.0f, 0.9997f, 1.0f), new Color(0.3843f, 0.3843f, 0.3843f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 80.85f, 0.0f), null, new Vector3(0.7973f, 0.9712f, 1.0f), new Color(0.0016f, 0.0016f, 0.0016f, 0.8242f)),
				new FrameInTransform("rays", new Vector3(3.5f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -3.8001f), new Vector3(1.6962f, 1.6962f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.2109f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.45f, 75.25f, 0.0f), new Vector3(0.0f, 0.0f, 0.0472f), null, new Color(0.3804f, 0.3804f, 0.3804f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 80.65f, 0.0f), null, new Vector3(0.8135f, 0.9714f, 1.0f), new Color(0.0017f, 0.0017f, 0.0017f, 0.8438f)),
				new FrameInTransform("rays", new Vector3(3.45f, 87.95f, 0.0f), new Vector3(0.0f, 0.0f, -4.0333f), new Vector3(1.7044f, 1.7044f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.1719f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.15f, 74.3f, 0.0f), new Vector3(0.0f, 0.0f, 0.264f), null, new Color(0.3725f, 0.3725f, 0.3725f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 80.4f, 0.0f), null, new Vector3(0.8284f, 0.9715f, 1.0f), new Color(0.0017f, 0.0017f, 0.0017f, 0.8633f)),
				new FrameInTransform("rays", new Vector3(3.5f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -4.262f), new Vector3(1.7118f, 1.7118f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.1406f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.1f, 73.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.3034f), null, new Color(0.3608f, 0.3608f, 0.3608f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 80.2f, 0.0f), null, new Vector3(0.8419f, 0.9717f, 1.0f), new Color(0.0017f, 0.0017f, 0.0017f, 0.8789f)),
				new FrameInTransform("rays", null, new Vector3(0.0f, 0.0f, -4.3003f), new Vector3(1.7185f, 1.7185f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.1094f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(-0.25f, 71.3f, 0.0f), new Vector3(0.0f, 0.0f, 0.5429f), null, new Color(0.349f, 0.349f, 0.349f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 80.05f, 0.0f), null, new Vector3(0.8542f, 0.9718f, 1.0f), new Color(0.0018f, 0.0018f, 0.0018f, 0.8945f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -4.5202f), new Vector3(1.7243f, 1.7243f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0859f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(-0.55f, 69.15f, 0.0f), new Vector3(0.0f, 0.0f, 0.7973f), new Vector3(0.9999f, 0.9997f, 1.0f), new Color(0.3294f, 0.3294f, 0.3294f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 79.9f, 0.0f), null, new Vector3(0.8654f, 0.972f, 1.0f), new Color(0.0018f, 0.0018f, 0.0018f, 0.9102f)),
				new FrameInTransform("rays", null, new Vector3(0.0f, 0.0f, -4.5488f), new Vector3(1.7294f, 1.7294f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0625f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(-1.2f, 66.35f, 0.0f), new Vector3(0.0f, 0.0f, 1.2579f), null, new Color(0.3098f, 0.3098f, 0.3098f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 79.7f, 0.0f), null, new Vector3(0.8756f, 0.9721f, 1.0f), new Color(0.0018f, 0.0018f, 0.0018f, 0.9219f)),
				new FrameInTransform("rays", new Vector3(3.45f, 87.9f, 0.0f), new Vector3(0.0f, 0.0f, -4.7607f), new Vector3(1.7336f, 1.7336f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.043f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(-1.55f, 62.7f, 0.0f), new Vector3(0.0f, 0.0f, 1.5558f), null, new Color(0.2784f, 0.2784f, 0.2784f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 79.55f, 0.0f), null, new Vector3(0.8848f, 0.9722f, 1.0f), new Color(0.0018f, 0.0018f, 0.0018f, 0.9336f)),
				new FrameInTransform("rays", new Vector3(3.5f, 87.95f, 0.0f), new Vector3(0.0f, 0.0f, -4.779f), new Vector3(1.7371f, 1.7371f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0273f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(-2.5f, 57.95f, 0.0f), new Vector3(0.0f, 0.0f, 2.2614f), new Vector3(0.9998f, 0.9996f, 1.0f), new Color(0.2431f, 0.2431f, 0.2431f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 79.45f, 0.0f), null, new Vector3(0.893f, 0.9723f, 1.0f), new Color(0.0019f, 0.0019f, 0.0019f, 0.9453f)),
				new FrameInTransform("rays", new Vector3(3.5f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -4.7946f), new Vector3(1.7399f, 1.7399f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0156f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(-3.5f, 51.7f, 0.0f), new Vector3(0.0f, 0.0f, 3.0152f), null, new Color(0.1922f, 0.1922f, 0.1922f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 79.35f, 0.0f), null, new Vector3(0.9004f, 0.9723f, 1.0f), new Color(0.0019f, 0.0019f, 0.0019f, 0.957f)),
				new FrameInTransform("rays", null, new Vector3(0.0f, 0.0f, -4.8059f), new Vector3(1.7418f, 1.7418f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0078f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(-4.8f, 42.65f, 0.0f), new Vector3(0.0f, 0.0f, 4.0403f), new Vector3(0.9998f, 0.9995f, 1.0f), new Color(0.1216f, 0.1216f, 0.1216f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 79.25f, 0.0f), null, new Vector3(0.907f, 0.9724f, 1.0f), new Color(0.0019f, 0.0019f, 0.0019f, 0.9648f)),
				new FrameInTransform("rays", null, new Vector3(0.0f, 0.0f, -4.812f), new Vector3(1.743f, 1.743f, 1.0f), new Color())
			},
			new FrameInTransform[4] {
				new FrameInTransform("inside", new Vector3(-7.4f, 27.35f, 0.0f), new Vector3(0.0f, 0.0f, 5.9999f), new Vector3(1.0f, 0.9997f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 73.65f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.5f, 0.5f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 79.2f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.9128f, 0.9725f, 1.0f), new Color(0.0019f, 0.0019f, 0.0019f, 0.9727f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -5.0012f), new Vector3(1.7439f, 1.7439f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(-3.4f, 32.95f, 0.0f), new Vector3(0.0f, 0.0f, 3.3107f), new Vector3(0.9998f, 0.9996f, 1.0f), null),
				new FrameInTransform("beam", new Vector3(-2.0f, 79.1f, 0.0f), null, new Vector3(0.9178f, 0.9725f, 1.0f), new Color(0.0019f, 0.0019f, 0.0019f, 0.9766f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(-0.85f, 36.9f, 0.0f), new Vector3(0.0f, 0.0f, 1.5497f), new Vector3(0.9999f, 0.9996f, 1.0f), null),
				new FrameInTransform("beam", new Vector3(-2.0f, 79.0f, 0.0f), null, new Vector3(0.9222f, 0.9726f, 1.0f), new Color(0.0019f, 0.0019f, 0.0019f, 0.9844f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.75f, 39.25f, 0.0f), new Vector3(0.0f, 0.0f, 0.5315f), new Vector3(1.0f, 0.9997f, 1.0f), null),
				new FrameInTransform("beam", new Vector3(-2.0f, 78.95f, 0.0f), null, new Vector3(0.9259f, 0.9726f, 1.0f), new Color(0.0019f, 0.0019f, 0.0019f, 0.9883f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(1.2f, 40.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.2658f), null, null),
				new FrameInTransform("beam", new Vector3(-2.0f, 78.9f, 0.0f), null, new Vector3(0.9289f, 0.9727f, 1.0f), new Color(0.0019f, 0.0019f, 0.0019f, 0.9922f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(1.75f, 39.25f, 0.0f), new Vector3(0.0f, 0.0f, -0.0149f), null, null),
				new FrameInTransform("beam", new Vector3(-2.0f, 78.85f, 0.0f), null, new Vector3(0.9313f, 0.9727f, 1.0f), new Color(0.0019f, 0.0019f, 0.0019f, 0.9961f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(3.65f, 36.95f, 0.0f), new Vector3(0.0f, 0.0f, -1.0097f), new Vector3(0.9999f, 0.9997f, 1.0f), null),
				new FrameInTransform("beam", new Vector3(-2.05f, 78.85f, 0.0f), null, new Vector3(0.9332f, 0.9727f, 1.0f), new Color(0.002f, 0.002f, 0.002f, 0.9961f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(6.6f, 33.0f, 0.0f), new Vector3(0.0f, 0.0f, -2.5424f), new Vector3(0.9999f, 0.9996f, 1.0f), null),
				new FrameInTransform("beam", new Vector3(-2.0f, 78.8f, 0.0f), null, new Vector3(0.9345f, 0.9727f, 1.0f), new Color(0.002f, 0.002f, 0.002f, 1.0f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(11.05f, 27.5f, 0.0f), new Vector3(0.0f, 0.0f, -4.9526f), new Vector3(1.0f, 0.9997f, 1.0f), null),
				new FrameInTransform("beam", null, null, new Vector3(0.9352f, 0.9727f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(6.4f, 29.9f, 0.0f), new Vector3(0.0f, 0.0f, -2.7597f), new Vector3(0.9998f, 0.9996f, 1.0f), null),
				new FrameInTransform("beam", new Vector3(-2.0f, 78.85f, 0.0f), null, new Vector3(0.9355f, 0.9727f, 1.0f), null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(2.9f, 31.55f, 0.0f), new Vector3(0.0f, 0.0f, -1.0595f), new Vector3(0.9999f, 0.9997f, 1.0f), null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(1.05f, 32.5f, 0.0f), new Vector3(0.0f, 0.0f, -0.2649f), new Vector3(1.0f, 0.9997f, 1.0f), null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(0.5f, 32.75f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), null, null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(0.35f, 32.35f, 0.0f), new Vector3(0.0f, 0.0f, 0.0315f), null, null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(-0.65f, 31.25f, 0.0f), new Vector3(0.0f, 0.0f, 0.5001f), null, null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(-2.4f, 29.35f, 0.0f), new Vector3(0.0f, 0.0f, 1.0315f), new Vector3(0.9999f, 0.9997f, 1.0f), null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(-4.9f, 26.8f, 0.0f), new Vector3(0.0f, 0.0f, 2.0013f), new Vector3(1.0f, 0.9998f, 1.0f), null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(-5.45f, 26.8f, 0.0f), new Vector3(0.0f, 0.0f, 2.5163f), new Vector3(0.9998f, 0.9996f, 1.0f), null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(-5.7f, 26.85f, 0.0f), new Vector3(0.0f, 0.0f, 2.785f), null, null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(-6.0f, 26.7f, 0.0f), new Vector3(0.0f, 0.0f, 3.0004f), new Vector3(1.0f, 0.9998f, 1.0f), null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(-4.95f, 26.75f, 0.0f), new Vector3(0.0f, 0.0f, 2.3016f), new Vector3(0.9999f, 0.9996f, 1.0f), null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(-2.35f, 26.8f, 0.0f), new Vector3(0.0f, 0.0f, 0.5158f), new Vector3(0.9999f, 0.9997f, 1.0f), null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("inside", new Vector3(-1.5f, 26.85f, 0.0f), new Vector3(0.0f, 0.0f, 0.0009f), new Vector3(1.0f, 0.9998f, 1.0f), null)
			},
			new FrameInTransform[4] {
				new FrameInTransform("inside", new Vector3(-1.5f, 26.85f, 0.0f), new Vector3(0.0f, 0.0f, 0.0009f), new Vector3(1.0f, 0.9998f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 73.65f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.5f, 0.5f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 78.85f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.9355f, 0.9727f, 1.0f), new Color(0.002f, 0.002f, 0.002f, 1.0f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -5.0012f), new Vector3(1.7439f, 1.7439f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f))
			},
			new FrameInTransform[0] {},
			new FrameInTransform[0] {},
			new FrameInTransform[4] {
				new FrameInTransform("inside", new Vector3(-1.5f, 26.85f, 0.0f), new Vector3(0.0f, 0.0f, 0.0009f), new Vector3(1.0f, 0.9998f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 73.65f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.5f, 0.5f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 78.85f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.9355f, 0.9727f, 1.0f), new Color(0.002f, 0.002f, 0.002f, 1.0f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -5.0012f), new Vector3(1.7439f, 1.7439f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(-1.55f, 49.55f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0256f, 0.9426f, 1.0f), null),
				new FrameInTransform("beam", new Vector3(-2.0f, 82.65f, 0.0f), null, new Vector3(0.677f, 0.9698f, 1.0f), new Color(0.0013f, 0.0013f, 0.0013f, 0.6719f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(-1.55f, 57.7f, 0.0f), null, new Vector3(1.0347f, 0.9221f, 1.0f), null),
				new FrameInTransform("beam", new Vector3(-2.0f, 84.85f, 0.0f), null, new Vector3(0.5306f, 0.9682f, 1.0f), new Color(0.0009f, 0.0009f, 0.0009f, 0.4844f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(-1.55f, 61.9f, 0.0f), null, new Vector3(1.0394f, 0.9117f, 1.0f), null),
				new FrameInTransform("beam", new Vector3(-2.0f, 86.3f, 0.0f), null, new Vector3(0.4291f, 0.9671f, 1.0f), new Color(0.0007f, 0.0007f, 0.0007f, 0.3555f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(-1.55f, 63.95f, 0.0f), null, new Vector3(1.0417f, 0.9065f, 1.0f), null),
				new FrameInTransform("beam", new Vector3(-2.0f, 87.45f, 0.0f), null, new Vector3(0.3537f, 0.9662f, 1.0f), new Color(0.0005f, 0.0005f, 0.0005f, 0.2578f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(-1.55f, 64.8f, 0.0f), null, new Vector3(1.0426f, 0.9045f, 1.0f), null),
				new FrameInTransform("beam", new Vector3(-2.0f, 88.25f, 0.0f), null, new Vector3(0.2962f, 0.9656f, 1.0f), new Color(0.0004f, 0.0004f, 0.0004f, 0.1836f))
			},
			new FrameInTransform[4] {
				new FrameInTransform("inside", new Vector3(-1.45f, 64.95f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0428f, 0.9041f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 73.65f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.5f, 0.5f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 89.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.2518f, 0.9651f, 1.0f), new Color(0.0002f, 0.0002f, 0.0002f, 0.1289f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -5.0012f), new Vector3(1.7439f, 1.7439f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f))
			},
			new FrameInTransform[4] {
				new FrameInTransform("inside", new Vector3(0.5f, 78.95f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.1021f, 1.044f, 1.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 73.65f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.75f, 0.75f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 89.45f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.2178f, 0.9647f, 1.0f), new Color(0.0002f, 0.0002f, 0.0002f, 0.0859f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -5.0012f), new Vector3(1.7439f, 1.7439f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 79.0f, 0.0f), null, null, null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 73.7f, 0.0f), null, new Vector3(0.7504f, 0.7504f, 1.0f), null),
				new FrameInTransform("beam", new Vector3(-2.0f, 89.85f, 0.0f), null, new Vector3(0.1923f, 0.9644f, 1.0f), new Color(0.0001f, 0.0001f, 0.0001f, 0.0508f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 78.9f, 0.0f), null, new Vector3(1.102f, 1.0439f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 73.8f, 0.0f), null, new Vector3(0.7517f, 0.7517f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0039f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 90.1f, 0.0f), null, new Vector3(0.1738f, 0.9642f, 1.0f), new Color(0.0001f, 0.0001f, 0.0001f, 0.0273f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 78.75f, 0.0f), null, new Vector3(1.1017f, 1.0439f, 1.0f), new Color(0.9961f, 0.9961f, 0.9961f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 74.05f, 0.0f), null, new Vector3(0.7541f, 0.7541f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0117f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 90.25f, 0.0f), null, new Vector3(0.1613f, 0.9641f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0117f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 78.4f, 0.0f), null, new Vector3(1.1013f, 1.0437f, 1.0f), new Color(0.9922f, 0.9922f, 0.9922f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.4f, 74.4f, 0.0f), null, new Vector3(0.7578f, 0.7578f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0195f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 90.35f, 0.0f), null, new Vector3(0.1543f, 0.964f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0039f))
			},
			new FrameInTransform[3] {
				new FrameInTransform("inside", new Vector3(0.5f, 77.8f, 0.0f), null, new Vector3(1.1005f, 1.0434f, 1.0f), new Color(0.9843f, 0.9843f, 0.9843f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 74.9f, 0.0f), null, new Vector3(0.7632f, 0.7632f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0313f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 90.4f, 0.0f), null, new Vector3(0.152f, 0.964f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.5f, 77.1f, 0.0f), null, new Vector3(1.0995f, 1.0431f, 1.0f), new Color(0.9765f, 0.9765f, 0.9765f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 75.6f, 0.0f), null, new Vector3(0.7704f, 0.7704f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0508f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.5f, 76.1f, 0.0f), null, new Vector3(1.0981f, 1.0426f, 1.0f), new Color(0.9608f, 0.9608f, 0.9608f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 76.55f, 0.0f), null, new Vector3(0.7802f, 0.7802f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0742f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.5f, 74.75f, 0.0f), null, new Vector3(1.0962f, 1.042f, 1.0f), new Color(0.9451f, 0.9451f, 0.9451f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 77.75f, 0.0f), null, new Vector3(0.7929f, 0.7929f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.1055f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.5f, 73.05f, 0.0f), null, new Vector3(1.0938f, 1.0412f, 1.0f), new Color(0.9216f, 0.9216f, 0.9216f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.4f, 79.35f, 0.0f), null, new Vector3(0.8093f, 0.8093f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.1445f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.5f, 70.85f, 0.0f), null, new Vector3(1.0909f, 1.0401f, 1.0f), new Color(0.8902f, 0.8902f, 0.8902f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 81.4f, 0.0f), null, new Vector3(0.8303f, 0.8303f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.1992f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.5f, 68.15f, 0.0f), null, new Vector3(1.0871f, 1.0389f, 1.0f), new Color(0.8549f, 0.8549f, 0.8549f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 83.9f, 0.0f), null, new Vector3(0.8567f, 0.8567f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.2617f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.5f, 64.9f, 0.0f), null, new Vector3(1.0825f, 1.0373f, 1.0f), new Color(0.8118f, 0.8118f, 0.8118f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.4f, 87.05f, 0.0f), null, new Vector3(0.889f, 0.889f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.3438f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.5f, 60.75f, 0.0f), null, new Vector3(1.0768f, 1.0354f, 1.0f), new Color(0.7569f, 0.7569f, 0.7569f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 90.7f, 0.0f), null, new Vector3(0.9271f, 0.9271f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.4375f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.5f, 55.5f, 0.0f), null, new Vector3(1.0695f, 1.0329f, 1.0f), new Color(0.6863f, 0.6863f, 0.6863f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 94.8f, 0.0f), null, new Vector3(0.9698f, 0.9698f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.543f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.5f, 48.85f, 0.0f), null, new Vector3(1.0603f, 1.0298f, 1.0f), new Color(0.5961f, 0.5961f, 0.5961f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.4f, 99.2f, 0.0f), null, new Vector3(1.0156f, 1.0156f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.6563f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.55f, 39.9f, 0.0f), null, new Vector3(1.0479f, 1.0256f, 1.0f), new Color(0.4784f, 0.4784f, 0.4784f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 103.75f, 0.0f), null, new Vector3(1.0626f, 1.0626f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.7734f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.5f, 27.15f, 0.0f), null, new Vector3(1.0302f, 1.0196f, 1.0f), new Color(0.3098f, 0.3098f, 0.3098f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 108.25f, 0.0f), null, new Vector3(1.1094f, 1.1094f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.8867f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.5f, 4.0f, 0.0f), null, new Vector3(0.9981f, 1.0087f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 112.65f, 0.0f), null, new Vector3(1.1552f, 1.1552f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f))
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(1.15f, 11.25f, 0.0f), new Vector3(0.0f, 0.0f, -1.7751f), new Vector3(0.998f, 1.0086f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 110.55f, 0.0f), null, new Vector3(1.1188f, 1.1188f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(1.5f, 14.8f, 0.0f), new Vector3(0.0f, 0.0f, -2.7509f), new Vector3(0.9979f, 1.0085f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 108.75f, 0.0f), null, new Vector3(1.0873f, 1.0873f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(1.7f, 17.05f, 0.0f), new Vector3(0.0f, 0.0f, -3.2679f), null, null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 107.2f, 0.0f), null, new Vector3(1.0606f, 1.0606f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(1.8f, 18.5f, 0.0f), new Vector3(0.0f, 0.0f, -3.5485f), null, null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 105.9f, 0.0f), null, new Vector3(1.0388f, 1.0388f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(1.9f, 19.5f, 0.0f), new Vector3(0.0f, 0.0f, -3.7984f), null, null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 104.9f, 0.0f), null, new Vector3(1.0218f, 1.0218f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(1.95f, 20.1f, 0.0f), new Vector3(0.0f, 0.0f, -4.0237f), null, null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 104.2f, 0.0f), null, new Vector3(1.0097f, 1.0097f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(2.0f, 20.4f, 0.0f), new Vector3(0.0f, 0.0f, -4.0437f), new Vector3(0.9979f, 1.0084f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 103.8f, 0.0f), null, new Vector3(1.0024f, 1.0024f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(2.0f, 20.5f, 0.0f), new Vector3(0.0f, 0.0f, -4.1994f), new Vector3(0.9981f, 1.0087f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 103.65f, 0.0f), null, new Vector3(1.0f, 1.0f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(2.0f, 20.2f, 0.0f), new Vector3(0.0f, 0.0f, -4.0516f), new Vector3(0.9979f, 1.0085f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 104.45f, 0.0f), null, new Vector3(1.01f, 1.01f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(2.0f, 19.1f, 0.0f), new Vector3(0.0f, 0.0f, -4.0481f), null, null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 105.25f, 0.0f), null, new Vector3(1.02f, 1.02f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(2.0f, 16.85f, 0.0f), new Vector3(0.0f, 0.0f, -4.0411f), new Vector3(0.9979f, 1.0084f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 106.05f, 0.0f), null, new Vector3(1.03f, 1.03f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(2.0f, 12.6f, 0.0f), new Vector3(0.0f, 0.0f, -4.0281f), null, null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 106.85f, 0.0f), null, new Vector3(1.04f, 1.04f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(2.0f, 4.0f, 0.0f), new Vector3(0.0f, 0.0f, -4.0002f), new Vector3(0.9981f, 1.0087f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 107.65f, 0.0f), null, new Vector3(1.05f, 1.05f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(-0.25f, 7.8f, 0.0f), new Vector3(0.0f, 0.0f, 0.5184f), new Vector3(0.9981f, 1.0086f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 106.3f, 0.0f), null, new Vector3(1.0333f, 1.0333f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(-0.85f, 8.8f, 0.0f), new Vector3(0.0f, 0.0f, 1.5576f), new Vector3(0.998f, 1.0086f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 105.0f, 0.0f), null, new Vector3(1.0167f, 1.0167f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(-1.0f, 9.0f, 0.0f), new Vector3(0.0f, 0.0f, 2.0013f), new Vector3(0.9981f, 1.0087f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 103.65f, 0.0f), null, new Vector3(1.0f, 1.0f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(-0.75f, 7.75f, 0.0f), new Vector3(0.0f, 0.0f, 1.5008f), new Vector3(0.9985f, 1.0064f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 104.65f, 0.0f), null, new Vector3(1.005f, 1.005f, 1.0f), null)
			},
			new FrameInTransform[2] {
				new FrameInTransform("inside", new Vector3(0.0f, 4.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), null),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 105.65f, 0.0f), null, new Vector3(1.01f, 1.01f, 1.0f), null)
			},
			new FrameInTransform[1] {
				new FrameInTransform("join_txt", new Vector3(-1.45f, 103.65f, 0.0f), null, new Vector3(1.0f, 1.0f, 1.0f), null)
			},
			new FrameInTransform[4] {
				new FrameInTransform("inside", new Vector3(0.0f, 4.0f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f)),
				new FrameInTransform("join_txt", new Vector3(-1.45f, 103.65f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(1.0f, 1.0f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 1.0f)),
				new FrameInTransform("beam", new Vector3(-2.0f, 90.4f, 0.0f), new Vector3(0.0f, 0.0f, 0.0f), new Vector3(0.152f, 0.964f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f)),
				new FrameInTransform("rays", new Vector3(3.45f, 88.0f, 0.0f), new Vector3(0.0f, 0.0f, -5.0012f), new Vector3(1.7439f, 1.7439f, 1.0f), new Color(0.0f, 0.0f, 0.0f, 0.0f))
			}
		};
		// The array becomes the instance's frames only once it is fully built. Rows 0, 9, 11, 36,
		// 59, 62, 68, 69 and 107 are the only ones that give all four names with no null argument.
		// Every event and label index in this method falls on one of these rows, so moving one
		// elsewhere would land it on a row where some channels are null. Rows 59 and 62 hold
		// identical values. Row 107 repeats row 0's inside and join_txt entries, but its beam and
		// rays differ from row 0's.
		timeline.frames = frames;
		
		// This table has the same length as the frames table, so slot n here goes with row n
		// there. Only seven of the 108 slots are assigned; the rest keep their default value.
		// Every assigned slot uses the kind "event" plus a name, and this method only records
		// those names. The spaces inside the brackets are padding that C# ignores.
		instructions = new Instruction[108];
		// Row 9 is where beam and rays take new values. Rays moves from (7.45, -2.0) in row 0 to
		// (3.45, 88.0), turns to z 14.9997, and grows in scale from 0.3993 to 0.7309. Its colour
		// there is new Color(), which is all zero, including alpha. From row 10, rays alpha climbs
		// from 0.5508 to 0.7773 and reaches 1.0 at row 12. Beam's x scale starts at 0.152 in row
		// 10 and grows to 0.9355 by row 45.
		instructions[ 9] = new Instruction("event", "activateRaynSpotlight");
		// Row 11 is the second fully specified row after row 9. There, inside jumps to (-2.45,
		// 95.6) with its y scale squashed to 0.6965, and its colour goes from black to 0.5 at row
		// 12 and 1.0 at row 13. It then fades from 0.8471 at row 14 down to 0.1216 at row 35. Over
		// the same span join_txt finishes fading out: from row 2 to row 13 its y falls 2.5 per
		// row, from 101.15 to 73.65. Its scale drops about 0.0417 per row, from 0.9583 to 0.5, and
		// its alpha reaches 0 at row 13.
		instructions[ 11] = new Instruction("event", "setSpriteActive");
		// Rays alpha has already fallen from 1.0 at row 12, through 0.5 at row 19, to 0.0078 at
		// row 34. Row 35 sets it to new Color(), which has alpha 0, so this event comes one row
		// after rays became fully transparent. No row from 37 to 58 mentions rays. Row 36 also
		// restates join_txt at alpha 0 and puts inside at (-7.4, 27.35) with z rotation 5.9999.
		// That starts a swing through -4.9526 at row 44 that settles at 0.0009 by row 58.
		instructions[ 36] = new Instruction("event", "deactivateRays");
		// This stop ends the "add" part. Row 59 repeats row 58's inside values and adds full
		// entries for the other three names. Rows 60 and 61 are empty arrays, so no keyframe data
		// lies between this stop and the "remove" label at row 62. Beam's alpha here is 1.0,
		// having risen from 0.1367 at row 11 to 1.0 at row 43.
		instructions[ 59] = new Instruction("event", "stop");
		// From row 62 to row 67, inside climbs from y 26.85 to 64.8. Over rows 62 to 68, beam's
		// alpha falls 1.0, 0.6719, 0.4844, 0.3555, 0.2578, 0.1836, 0.1289, and its x scale shrinks
		// from 0.9355 to 0.2518. This event sits on row 68, which is fully specified. Row 69 then
		// jumps inside to (0.5, 78.95) with colour 1.0.
		instructions[ 68] = new Instruction("event", "setSpriteIdle");
		// This slot is one row after the idle event. Beam's alpha keeps falling after this row:
		// from 0.0859 here to 0.0508, 0.0273, 0.0117, 0.0039 and 0 at row 74. At row 74 beam's x
		// scale is back to 0.152, the same as in row 10, and beam does not appear again until row
		// 107. Join_txt, at scale 0.75 and alpha 0 here, gains alpha from row 71 on.
		instructions[ 69] = new Instruction("event", "deactivateSpotlight");
		// This stop ends the "remove" part on the last row. Over rows 69 to 87, inside's red,
		// green and blue fall from 1.0 to 0 while its y drops from 78.95 to 4.0. In the same rows
		// join_txt rises to y 112.65 with scale 1.1552 and alpha 1.0. Both then bounce and settle:
		// inside is back at (0, 4.0) with scale 1 by row 105, and join_txt is at y 103.65 with
		// scale 1.0 in row 106. Row 107 restates those settled values and adds beam and rays at
		// alpha 0.
		instructions[ 107] = new Instruction("event", "stop");
		
		
		// A new dictionary is made on each call; it maps a label name to the row where that part
		// starts, an index valid in both the frames and instructions tables. Dictionary.Add throws
		// ArgumentException when the same key is added twice, so each label name may appear only
		// once here.
		labels = new Dictionary<string,int>();
		// The "add" part starts at row 0, which is fully specified, and runs to the stop event at
		// row 59: 60 rows in all, counting both ends.
		labels.Add("add",0);
		// The "remove" part starts at row 62, whose values match row 59's exactly, so the row
		// where "add" stops and the row where "remove" begins hold the same values for all four
		// names. It runs to the stop event at row 107: 46 rows, counting both ends. Rows 60 and 61
		// fall outside both label-to-stop ranges.
		labels.Add("remove",62);
	}
	
}
