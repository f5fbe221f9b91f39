/*
 * The state a buff puts its holder in ("category" of the buff JSON). The control states have the
 * numbers of the FilterType filters that pick their holders.
 */
public enum BuffCategory
{
	NONE = 0,
	stun = 2,
	fear = 3,
	sneer = 4,
	collectFire = 5,
	immune = 6,
}
