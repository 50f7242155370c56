// Which way a MovingElement goes when a switch turns on.
public enum MovingElementReaction
{
	Forward,
	Backward
}
