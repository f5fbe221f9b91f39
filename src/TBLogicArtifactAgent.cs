/*
 * A team's artifact ("artifact" of the team JSON, shaped like a hero): it casts its main skill at
 * the start of each turn when it can; it is no team member, so nothing targets it or buffs it.
 */
public class TBLogicArtifactAgent : TBLogicAgent
{
	public TBLogicArtifactAgent(TBLogicBattle battle, int id, JsonValue json) : base(battle, id, json)
	{
		IsArtifact = true;
	}
}
