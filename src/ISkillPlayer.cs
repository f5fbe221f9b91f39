/*
 * What plays one battle event: started with Play, polled with IsFinish.
 */
using System.Collections;

public interface ISkillPlayer
{
	IEnumerator Play();
	bool IsFinish();
}
