/*
 * Skill step that asks BasicWidgetFactory to open the broken-screen panel named after the _effect
 * prefab, then ends one frame later.
 */
using UnityEngine;
using System.Collections;

public class TBDBrokenScreenItemPlayer : TBDSkillItemPlayer 
{

	public GameObject _effect;

	override public IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
	{	
		BasicWidgetFactory.GetInstance().CreateBattleBrokenScreenPanel(_effect.name);
		yield return 0;
	}
}
