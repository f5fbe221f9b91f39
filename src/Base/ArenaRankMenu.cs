/*
 * The menu that opens beside a row of the arena leaderboard for one player: its detail button asks
 * the server for that player's info of the menu's InfoType (cmd 21304 {gpId, infoType}) and shows the reply
 * in a copy of the panel's detail view (ArenaRankInfoDetail), closing the menu.
 */
using UnityEngine;

namespace Base
{
	public class ArenaRankMenu
	{
		private LSharpBehavior mBehavior;
		private string gpId_;
		private InfoType infoType_;
		private GameObject detail_;

		public ArenaRankMenu(LSharpBehavior behavior)
		{
			mBehavior = behavior;
			UIEventListener.Get(mBehavior.GetCtrl("arena_rankmenu_detail_btn")).onClick = OnClickDetail;
		}

		/// <summary>The menu is placed at the anchor, the button that opened it.</summary>
		public void Init(string gpId, InfoType infoType, GameObject anchor)
		{
			gpId_ = gpId;
			infoType_ = infoType;
			mBehavior.transform.position = anchor.transform.position;
		}

		private void OnClickDetail(GameObject go)
		{
			SocketNetCommand cmd = new SocketNetCommand(mBehavior, 21304, OnDetail);
			cmd.AddField("gpId", gpId_);
			cmd.AddField("infoType", (int)infoType_);
			SocketManager.GetInstance().Send(cmd);
		}

		/// <summary>Each look shows a new copy of the panel's (hidden) detail in place of the last one: the
		/// detail's Init makes its six slots and shows it, its Toggle is its close.</summary>
		private void OnDetail(JsonValue json)
		{
			mBehavior.gameObject.SetActive(false);
			GameObject template = FindObjBJUtility.FindChild(mBehavior.transform.parent.gameObject, "arena_heroinfodetail_go");
			Object.Destroy(detail_);
			detail_ = NGUITools.AddChild(template.transform.parent.gameObject, template);
			ArenaRankInfoDetail detail = BaseBehavior.GetControllerObj<ArenaRankInfoDetail>(detail_);
			detail.Init(json);
			UIEventListener.Get(FindObjBJUtility.FindChild(detail_, "arena_heroinfodetail_close_btn")).onClick = delegate { detail.Toggle(); };
		}
	}
}
