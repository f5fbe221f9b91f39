/*
 * How a skill is cast ("castWay"): the normal attack, the main skill, or any other number for an
 * attached skill that casts on its own (TBSkillStatue).
 */
public enum SkillCastWay
{
	normal = 0,
	main = 1,
}
