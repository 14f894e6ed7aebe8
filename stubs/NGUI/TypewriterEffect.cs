// Stand-in for NGUI 2.x's TypewriterEffect (in the form the game uses, with SetText and isPanelClick):
// reveals the text of the UILabel on its object one character at a time, charsPerSecond (a pause four
// times as long after . ! ? and line ends). Colour tags such as [F7E708] and [-] appear whole. When a text is all
// shown, it tells its owners once (TextTypeFinished, sent upwards: the caption boxes that drive it); an empty text
// has nothing to tell.
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
	public int charsPerSecond = 40;
	/// <summary>Set by the game before each text; nothing in the game reads it back.</summary>
	public bool isPanelClick = false;

	string mText;
	int mOffset = 0;
	float mNextChar = 0f;
	bool mFinished = false;

	/// <summary>Starts typing a new text from its first character.</summary>
	public void SetText(string text)
	{
		mText = text ?? "";
		mOffset = 0;
		mNextChar = 0f;
		mFinished = false;
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.text = "";
	}

	void Update()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null) return;
		if (mText == null) { mText = label.text; label.text = ""; }
		if (mOffset >= mText.Length && !mFinished && mText.Length > 0)
		{
			mFinished = true;
			SendMessageUpwards("TextTypeFinished", SendMessageOptions.DontRequireReceiver);
		}
		if (mOffset >= mText.Length || mNextChar > Time.time) return;
		charsPerSecond = Mathf.Max(1, charsPerSecond);
		float delay = 1f / charsPerSecond;
		int i = SkipTags(mOffset);
		char c = i < mText.Length ? mText[i] : ' ';
		if (c == '.' || c == '\n' || c == '!' || c == '?') delay *= 4f;
		mNextChar = Time.time + delay;
		mOffset = SkipTags(System.Math.Min(i + 1, mText.Length));
		label.text = mText.Substring(0, mOffset);
	}

	int SkipTags(int i)
	{
		while (i < mText.Length && mText[i] == '[')
		{
			int end = mText.IndexOf(']', i);
			string tag = end < 0 ? "" : mText.Substring(i + 1, end - i - 1);
			if (tag != "-" && !(tag.Length == 6 && System.Text.RegularExpressions.Regex.IsMatch(tag, "^[0-9A-Fa-f]{6}$"))) break;
			i = end + 1;
		}
		return i;
	}
}
