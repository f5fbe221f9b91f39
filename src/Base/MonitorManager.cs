/*
 * Keeps the managers whose data is loaded (each registers itself in its Init and leaves in its
 * Clear).
 */
using System.Collections.Generic;

namespace Base
{
	public class MonitorManager
	{
		static MonitorManager instance_;
		readonly List<IBaseManager> managers_ = new List<IBaseManager>();

		public static MonitorManager GetInstance()
		{
			if (instance_ == null)
				instance_ = new MonitorManager();
			return instance_;
		}

		public void Add(IBaseManager manager)
		{
			if (!managers_.Contains(manager))
				managers_.Add(manager);
		}

		public void Remove(IBaseManager manager)
		{
			managers_.Remove(manager);
		}
	}
}
