using UnityEngine;

public class IconStation : MonoBehaviour {
	public TextMesh text;
	public TextMesh hindiText;
	string[] s;
	/// <summary>
	/// The part before '*' is the Latin name and the part after it the Hindi name; a name without
	/// '*' has no Hindi name.
	/// </summary>
	public void SetName(string n)
	{
		s=n.Split('*');
		text.text=s[0];
		hindiText.text= s.Length>1 ? ChangeHindiGlyph.Change(s[1]) : "";
	}
}
