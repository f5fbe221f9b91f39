/*
 * The player's line-up (EmbattleInfo).
 */
public class EmbattleManager
{
	static EmbattleManager instance_;
	EmbattleInfo embattleInfo_ = new EmbattleInfo();

	public static EmbattleManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new EmbattleManager();
		return instance_;
	}

	public void Init(JsonValue json)
	{
		embattleInfo_ = new EmbattleInfo();
		embattleInfo_.Init(json);
	}

	public EmbattleInfo GetEmbattleInfo()
	{
		return embattleInfo_;
	}

	/// <summary>Whether the player has an eidolon that is not in the attack team.</summary>
	public bool HasFreeEidolon
	{
		get
		{
			foreach (int id in EidolonManager.GetInstance().GetEidolonInfoMap().Keys)
				if (!embattleInfo_.GetAttackTeamsByAttackId(id))
					return true;
			return false;
		}
	}
}
