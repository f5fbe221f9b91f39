/*
 * The summon pools of the summon preview panel, numbered as its tabs are ordered (1 = the first
 * tab). A pool's config names its type with this number.
 */
namespace Base
{
	public enum SummonLookType
	{
		diamond = 1,
		extreme = 2
	}
}
