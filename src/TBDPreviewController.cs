/*
 * The skill preview's buttons over the battle (prefab TBDPreviewController): the name of the skill on
 * show, cast (a new copy of its cast goes to the preview player), next and previous skill.
 */
using UnityEngine;
using SystemDelegate;

namespace BattleUI
{
	public class TBDPreviewController : MonoBehaviour
	{
		const string PREFAB_NAME = "TBDPreviewController";

		public UILabel nameLabel;
		public GameObject castBtn;
		public GameObject nextBtn;
		public GameObject prevBtn;
		SkillPreviewEvent pSkillEvent_;

		public static TBDPreviewController Create(SkillPreviewEvent pSkillEvent, TBDDelegate.OnSkillEventDel onCast)
		{
			TBDPreviewController controller = AssetBundleLoad.Instance.CreateGameObject(PREFAB_NAME).GetComponent<TBDPreviewController>();
			controller.Show(pSkillEvent);
			UIEventListener.Get(controller.castBtn).onClick = go => onCast(controller.pSkillEvent_.CreateSkillEvent());
			return controller;
		}

		/// <summary>Next (isNext) or previous: the controller shows that skill, then del runs.</summary>
		public void AddDelegate(VoidDelegate del, bool isNext)
		{
			UIEventListener.Get(isNext ? nextBtn : prevBtn).onClick = go =>
			{
				Show(isNext ? pSkillEvent_.GetNextPSkillEvent() : pSkillEvent_.GetPrePSkillEvent());
				del();
			};
		}

		public void SetActive(bool isActive)
		{
			gameObject.SetActive(isActive);
		}

		void Show(SkillPreviewEvent pSkillEvent)
		{
			pSkillEvent_ = pSkillEvent;
			nameLabel.text = pSkillEvent.GetName();
		}
	}
}
