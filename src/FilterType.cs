/*
 * Filter of a target list: none, holders of a debuff, or (2 … fear) holders of the control state
 * with the same number in BuffCategory.
 */
public enum FilterType
{
	none = 0,
	debuff = 1,
	fear = 3,
}
