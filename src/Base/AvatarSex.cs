/*
 * The sex of a player's hero, as the hero id gives it (1 or 2).
 */
namespace Base
{
	public enum AvatarSex
	{
		Male = 1,
		Female = 2
	}
}
