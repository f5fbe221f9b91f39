/*
 * Kind of a skill ("skillType" of the skill JSON, in this order from 0); TBLogicSkillFactory builds
 * the class of each.
 */
public enum SkillType
{
	attack,
	normal,
	empty,
	turnAttack,
	counter,
	cure,
	attach,
	baptism,
	attachCure,
	talent,
	revive,
	halo,
	embodiment,
	changeprops,
	special,
	buffAddHurt,
}
