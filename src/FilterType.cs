/*
 * Filter of a target list: none, holders of a debuff, or holders of the control state with the
 * same number in BuffCategory.
 */
public enum FilterType
{
	none = 0,
	debuff = 1,
	stun = 2,
	fear = 3,
}
