// What a pooled object answers to: Pooled sends "init" when the object is made and "similiInit" when it is reused.
public interface IPoolable
{
	void init();
	void similiInit();
}
