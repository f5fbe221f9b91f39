/*
 * When an attached skill casts: right after its holder's own cast (as the attach event or an extra
 * of it), at battle start, when its holder is hit by an enemy cast, or at the start of each turn.
 */
public enum TBSkillStatue
{
	castRightNow,
	castOnStart,
	castOnAttacked,
	castOnTurn,
}
