/*
 * The triggers of a fighter's animator that skill steps fire; each name is the trigger's name.
 */
public enum TBBattleAnimTrigger
{
	none,
	stand,
	run,
	attack,
	skill,
	attacked,
	die,
}
