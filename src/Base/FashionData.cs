/*
 * A fashion item's level, from its row {id, level} of res/config/GameConfigFashion.json; -1 for a
 * fashion that has no row.
 */
namespace Base
{
	public class FashionData
	{
		int level_ = -1;

		public void RefreshData(int id)
		{
			level_ = -1;
			JsonValue root = BJUtility.LoadJsonConfig("GameConfigFashion").Get("root");
			for (int i = 0; i < root.GetLength(); i++)
			{
				if (root.Get(i).Get("id").GetInt() == id)
					level_ = root.Get(i).Get("level").GetInt();
			}
		}

		public int GetFashionLv()
		{
			return level_;
		}
	}
}
