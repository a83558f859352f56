/*
 * Fades a white Text out some seconds after its content last changed and then clears it; any new
 * text resets it to opaque and restarts the wait.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextHider : MonoBehaviour
{
	public float waitTime = 5.0f;
	public float fadeTime = 1.0f;
	private Text text;
	private string previous;
	private float lastTime;

	void Start()
	{
		text = GetComponent<Text>();
		if (text == null)
		{
			enabled = false;
			return;
		}
		previous = text.text;
		lastTime = Time.time;
	}

	void Update()
	{
		if (text.text != previous)
		{
			lastTime = Time.time;
			previous = text.text;
			text.color = Color.white;
		}
		else
		{
			// Alpha stays at or above 1 until waitTime passes, then falls over one second: with
			// waitTime 5, 5.5 s after a change value is 1 - 5.5 + 5 = 0.5.
			float value = 1.0f - Time.time + lastTime + waitTime;
			text.color = new Color (1.0f, 1.0f, 1.0f, value);
			if (value <= 0.0f)
			{
				text.text = string.Empty;
				previous = string.Empty;
			}
		}
	}
}
