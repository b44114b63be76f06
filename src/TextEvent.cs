using System.Collections.Generic;

/// <summary>
/// One dialogue script; each parameter is one message page.
/// </summary>
[System.Serializable]
public class TextEvent
{
	public List<TextParameter> parameters = new List<TextParameter>();
}

[System.Serializable]
public class TextParameter
{
	public SelectCharacter character;
	public SelectSituation situation;
	public string text = string.Empty;
	public List<TextTag> tags = new List<TextTag>();
}

/// <summary>
/// target is "word/line" or just the word. tag_code is an NGUI colour tag, a wait tag "[w0.3]",
/// or a gimmick code without "[".
/// </summary>
[System.Serializable]
public class TextTag
{
	public string target = string.Empty;
	public string tag_code = string.Empty;
}
