/*
 * Plays battle events on the player model's view agents: an event is played by its caster's view
 * agent (DoAttack) and ends when its skill player has finished. The preview and the skill editor
 * derive from it; the model starts one (StartBattle) and hands it the extras of the final hits
 * (DoReceive).
 */
using System.Collections;

public class TBDBasePlayer
{
	protected TBDPlayerModel model_;
	protected bool isEffectPause_;

	public TBDBasePlayer(TBDPlayerModel model)
	{
		model_ = model;
	}

	/// <summary>Plays the event (an extra on its target's view agent), without waiting for it.</summary>
	public virtual void DoReceive(TBSkillEvent skillEvent)
	{
		if (skillEvent.IsExtraEvent())
		{
			TBDViewAgent target = model_.GetViewAgent(skillEvent.GetTarget());
			if (target != null)
				target.DoExtraPlay(skillEvent);
		}
		else
		{
			model_.StartCoroutine(DoReceiveImpl(skillEvent));
		}
	}

	/// <summary>Plays the event on its caster's view agent (on the buff's holder when its caster has left
	/// the battle) until its skill player has finished.</summary>
	public IEnumerator DoReceiveImpl(TBSkillEvent skillEvent)
	{
		TBDViewAgent cast = model_.GetViewAgent(skillEvent.GetCastId());
		if (cast == null)
			cast = model_.GetViewAgent(skillEvent.GetTarget());
		TBDSkillPlayer player = cast == null ? null : cast.DoAttack(skillEvent, null);
		// A finished player is destroyed while its attached one (and the one attached to that) may still play.
		for (; !object.ReferenceEquals(player, null); player = player.attachSkillPlayer)
			while (!player.IsFinish())
				yield return null;
	}

	public virtual void OnDestory()
	{
	}
}
