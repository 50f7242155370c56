using UnityEngine;

//a panel of the screen adjustment page whose colour keeps going round while the adjustment runs
public class CyclingColorsPanel : MonoBehaviour {

	public Color[] colors = {new Color(1,0,0,1), new Color(0,1,0,1), new Color(0,0,1,1), new Color(1,1,1,1)};
	public float period = 1;	//seconds from a colour to the next
	private tk2dBaseSprite sprite;
	private Color original;
	private bool cycling;
	private float time;

	public void begin()
	{
		sprite = GetComponent<tk2dBaseSprite>();
		original = sprite.color;
		time = 0;
		cycling = true;
	}

	public void end()
	{
		cycling = false;
		sprite.color = original;
	}

	void Update()
	{
		if(!cycling) return;
		time += Time.deltaTime / period;
		int i = (int)time;
		sprite.color = Color.Lerp(colors[i % colors.Length], colors[(i + 1) % colors.Length], time - i);
	}
}
