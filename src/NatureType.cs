/*
 * An eidolon's nature (EidolonConfig.GetNature).
 */
public enum NatureType
{
}
