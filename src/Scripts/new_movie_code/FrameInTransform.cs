/*
 * Holds one child's pose in one timeline frame. Timeline applies each channel only when its
 * Affected flag is set, and fills in the sprite fields later in getSprites.
 */
using UnityEngine;

public class FrameInTransform
{
    #region Fields

    public bool posAffected;
    public Vector3 pos = new Vector3();
    public bool scaleAffected;
    public Vector3 scale = new Vector3();
    public bool rotationAffected;
    /// <summary>
    /// Stays the all-zero quaternion unless a rotation is given, and rotationAffected is set only
    /// in that case.
    /// </summary>
    public Quaternion rotation = new Quaternion();
    public Transform trans;
    public tk2dBaseSprite sprite;
    public tk2dSlicedSprite spriteS;
    public tk2dBaseSprite[] sprites;
    public tk2dTextMesh spriteT;
	public tk2dTextMesh[] spriteTs;
    public bool colorAffected;
    public Color color;
    public string name;
    #endregion

    public FrameInTransform(string name = "", Vector3? position = null, Vector3? rotation = null, Vector3? scale = null, Color? color = null)
    {
        if (position.HasValue)
        {
            pos = position.Value;
            posAffected = true;
        }

        if (rotation.HasValue)
        {
            // The rotation is taken as Euler angles in degrees.
            this.rotation = Quaternion.Euler(rotation.Value);
            rotationAffected = true;
        }

        if (scale.HasValue)
        {
            this.scale = scale.Value;
            scaleAffected = true;
        }

        if (color.HasValue)
        {
            this.color = color.Value;
            colorAffected = true;
        }

        this.name = name;
    }

    public override string ToString()
    {
        // Leaves out color and name.
        return "[FIT pos=" + pos + ", scale=" + scale + ", rotation=" + this.rotation + "]";
    }



}
