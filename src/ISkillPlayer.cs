/*
 * What plays one battle event (TBDSkillPlayer).
 */
public interface ISkillPlayer
{
}
