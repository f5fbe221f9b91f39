/*
 * An eidolon's nature (EidolonConfig.GetNature).
 */
public enum NatureType
{
	none,
	fire,
	water,
	wood,
	light,
	dark
}
