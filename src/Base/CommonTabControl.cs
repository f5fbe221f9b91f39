/*
 * A tab of a tab bar (L# controller): the tab object's UIToggle and its name label "tab_label".
 * Init writes the name; a tap on the tab calls back with the tab's id.
 */
using System;
using UnityEngine;

namespace Base
{
	public class CommonTabControl
	{
		private LSharpBehavior mBehavior;

		public CommonTabControl(LSharpBehavior behavior)
		{
			mBehavior = behavior;
		}

		public GameObject GetGameObject()
		{
			return mBehavior.gameObject;
		}

		public UIToggle GetToggle()
		{
			return mBehavior.GetComponent<UIToggle>();
		}

		public void Init(CommonTabControlInfo info, Action<string> onClick)
		{
			mBehavior.GetLabel("tab_label").text = info.localize ? LanguageManager.GetInstance().GetText(info.nameKey) : info.nameKey;
			UIEventListener.Get(mBehavior.gameObject).onClick = delegate(GameObject go)
			{
				onClick(info.id);
			};
		}
	}
}
