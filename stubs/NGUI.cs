// Stand-in for NGUI, a paid Unity UI asset: the widgets the scripts touch (label text, sprite name, colour, slider value) as plain components; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UISlicedSprite : UISprite { }

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1f;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	// What a drag on the slider does: the new value, then functionName sent to eventReceiver.
	public void Set(float value) {
		sliderValue = Mathf.Clamp01(value);
		if (eventReceiver && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, sliderValue, SendMessageOptions.DontRequireReceiver);
	}
}
