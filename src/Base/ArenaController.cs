/*
 * The arena's main screen, which holds the opponent cards and model slots. Its own panel is not
 * part of this game yet: the cards, slots and challenge screen only hand it on.
 */
namespace Base
{
	public class ArenaController
	{
	}
}
