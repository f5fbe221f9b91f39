/*
 * Integer constants of the game's rules (rates are given in ten-thousandths).
 */
public static class IntegerDefine
{
	public const int TEN_THOUSAND = 10000;
}
