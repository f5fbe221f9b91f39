/*
 * One row of the skill table res/config/SkillConfig.json: {id, name}.
 */
public class SkillConfig
{
	public int id;
	public string name;
}
