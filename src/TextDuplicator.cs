using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every frame, copies the enabled state and text of each Text under from onto the Text at the same
/// position under this object, pairing them by GetComponentsInChildren order.
/// </summary>
public class TextDuplicator : MonoBehaviour
{
    public GameObject from;
    Text[] fromTexts;
	Text[] to;

	void Start()
	{
		to = GetComponentsInChildren<Text>();
		if (to == null)
			enabled = false;
        this.fromTexts = from.GetComponentsInChildren<Text>();
	}

    void Update()
	{
        // Indexes to by the source count, so this object needs at least as many Text children as
        // from.
        for (int i = 0; i < fromTexts.Length; i++)
        {
            if (this.fromTexts[i].enabled)
            {
                to[i].enabled = true;
                to[i].text = this.fromTexts[i].text;
            }
            else
                to[i].enabled = false;
        }
	}
}
