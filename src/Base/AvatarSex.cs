/*
 * The sex of a player's hero, as the hero id gives it (1 is male).
 */
namespace Base
{
	public enum AvatarSex
	{
		Male = 1
	}
}
