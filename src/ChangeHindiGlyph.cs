/// <summary>
/// Unity's text draws Devanagari without shaping, so the short-i vowel sign (U+093F), written after
/// its consonant, is moved in front of it to show in the right place.
/// </summary>
public static class ChangeHindiGlyph {

	public static string Change(string text)
	{
		string[] words=text.Split(' ');
		for(int w=0;w<words.Length;w++)
		{
			char[] c=words[w].ToCharArray();
			for(int i=1;i<c.Length;i++)
			{
				if(c[i]=='\u093F')
				{
					c[i]=c[i-1];
					c[i-1]='\u093F';
				}
			}
			words[w]=new string(c);
		}
		return string.Join(" ",words);
	}
}
