/*
 * What a tab shows and answers: its name (a text key when localize is set) and its id.
 */
namespace Base
{
	public class CommonTabControlInfo
	{
		public string nameKey;
		public string id;
		public bool localize;

		public CommonTabControlInfo(string nameKey, string id, bool localize)
		{
			this.nameKey = nameKey;
			this.id = id;
			this.localize = localize;
		}
	}
}
