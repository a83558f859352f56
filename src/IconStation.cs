using UnityEngine;

public class IconStation : MonoBehaviour {
	public TextMesh text;
	public TextMesh hindiText;
	string[] s;
	/// <summary>
	/// The input must contain '*', because s[1] is read without a check; the part before it is the
	/// Latin name and the part after it the Hindi name.
	/// </summary>
	public void SetName(string n)
	{
		s=n.Split('*');
		text.text=s[0];
		hindiText.text= ChangeHindiGlyph.Change(s[1]);
	}
}
