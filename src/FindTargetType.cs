/*
 * Whom a skill targets ("findType" of the skill's valueData, in this order from 0), chosen by
 * TBFindTargetStrategy.
 */
public enum FindTargetType
{
	self,
	teammate,
	teammateBehindRow,
	teammateFrontRow,
	teammate1,
	teammate2,
	teammate3,
	teammate4,
	teammate5,
	teammate6,
	teammateLowestHp,
	enemyGobal,
	enemyFront,
	enemyBehind,
	enemyBehindRow,
	enemyFrontRow,
	enemyLowestHp,
	teammateColumn,
}
