/*
 * A label whose text is a language key's text: Refresh writes it, with its format arguments if
 * given. The label is the one set, or the one on this object.
 */
using UnityEngine;

public class BJLanguageTextPair : MonoBehaviour
{
	public string key;
	public UILabel label;

	UILabel Label()
	{
		if (label == null)
			label = GetComponent<UILabel>();
		return label;
	}

	public void Refresh()
	{
		Label().text = LanguageManager.GetInstance().GetText(key);
	}

	public void Refresh(params object[] args)
	{
		Label().text = string.Format(LanguageManager.GetInstance().GetText(key), args);
	}
}
