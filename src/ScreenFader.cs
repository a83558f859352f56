/*
 * Fades a full-screen renderer by moving fadeBalance, which is used as its alpha. In raises the
 * value toward 1+fromInDelay and Out lowers it toward -fromOutDelay; passing either limit clamps
 * the value and switches to InEnd or OutEnd. Values above 1 or below 0 render the same as the
 * limit, so each delay acts as a hold time.
 */
using UnityEngine;

public class ScreenFader : MonoBehaviour {

	[HideInInspector]
	public float fadeBalance;
	public enum FadeState { In, Out, Stop, InEnd, OutEnd, Pausa};
	public FadeState fadeState;
	public float fadeSpeed;
	public float fromInDelay;
	public float fromOutDelay;

	public GameObject text; // assegna una gameObject per fadare testo
	public bool textOn;

	private Color fadeColor = Color.white;

	void Awake()
	{
		GetComponent<Renderer>().enabled = true;
		if (text != null && textOn)
		{
			text.GetComponent<Renderer>().enabled = true;
		}
		fadeBalance = 1 + fromInDelay;
	}
	void Update()
	{
		if (fadeBalance > 1 + fromInDelay)
		{
			fadeBalance = 1 + fromInDelay;
			fadeState = FadeState.InEnd;
		}
		if (fadeBalance < -fromOutDelay)
		{
			fadeBalance = -fromOutDelay;
			fadeState = FadeState.OutEnd;
		}

		switch (fadeState)
		{
			case FadeState.In:
				// Example: fadeSpeed 1 and fromInDelay 1 make the screen fully opaque about one
				// second after 0, then hold for one more second before InEnd.
				fadeBalance += Time.deltaTime * fadeSpeed;
				break;
			case FadeState.Out:
				fadeBalance -= Time.deltaTime * fadeSpeed;
				break;
			case FadeState.Stop:
				fadeBalance = fadeBalance;
				break;
			case FadeState.InEnd:
				fadeBalance = 1 + fromInDelay;
				break;
			case FadeState.OutEnd:
				fadeBalance = -fromOutDelay;
				break;
			case FadeState.Pausa:
				fadeBalance=0.5f;
				break;
		}

		// The renderer is switched off only when the value is exactly 0.
		if (fadeBalance == 0)
		{
			GetComponent<Renderer>().enabled = false;
			if (text != null && textOn)
			{
				text.GetComponent<Renderer>().enabled = false;
			}
		}
		else
		{
			// The renderers are switched back on whenever the value is non-zero.
			if (GetComponent<Renderer>().enabled == false)
			{
				GetComponent<Renderer>().enabled = true;
				if (text != null && textOn)
				{
					text.GetComponent<Renderer>().enabled = true;
				}
			}
			fadeColor.a = fadeBalance;
			GetComponent<Renderer>().material.color = fadeColor;
			if (text != null && textOn)
			{
				text.GetComponent<Renderer>().material.color = fadeColor;
			}
		}
	}
}
