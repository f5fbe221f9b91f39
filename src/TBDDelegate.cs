/*
 * The delegates of the battle view.
 */
public class TBDDelegate
{
	public delegate void OnSkillEventDel(TBSkillEvent skillEvent);
}
