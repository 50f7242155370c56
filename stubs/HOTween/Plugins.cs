// Replaces HOTween (Holoville.HOTween.Plugins): the plugins that tween one axis of a Vector3.
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween.Plugins.Core
{
	public abstract class ABSTweenPlugin
	{
		internal readonly int axis;
		internal readonly float value;
		internal ABSTweenPlugin(int axis, float value) { this.axis = axis; this.value = value; }
	}
}

namespace Holoville.HOTween.Plugins
{
	public class PlugVector3X : ABSTweenPlugin { public PlugVector3X(float p_endVal) : base(0, p_endVal) { } }
	public class PlugVector3Y : ABSTweenPlugin { public PlugVector3Y(float p_endVal) : base(1, p_endVal) { } }
	public class PlugVector3Z : ABSTweenPlugin { public PlugVector3Z(float p_endVal) : base(2, p_endVal) { } }
}
