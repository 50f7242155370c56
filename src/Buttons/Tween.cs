using Holoville.HOTween;

//a tween on the static puppet of a state, so it pauses and resumes with that state
public static class Tween{

	private static int count;

	public static Tweener to(object target, float duration, TweenParms parms, ActiveState state)
	{
		return PuppetMaster.getStaticPuppet(state).Tween(target, duration, parms, "Tween.to" + count++);
	}
}
