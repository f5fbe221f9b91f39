/*
 * A manager of the game's data that MonitorManager keeps: Init fills it (a coroutine), Clear
 * empties it.
 */
using System.Collections;

namespace Base
{
	public interface IBaseManager
	{
		IEnumerator Init();

		void Clear();
	}
}
