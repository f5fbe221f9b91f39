/*
 * When a skill step runs: always, only when the hit lands (not dodged), or only on a critical hit.
 */
public enum TBSkillItemCastCondition
{
	always,
	castWhenHit,
	castWhenCrit,
}
