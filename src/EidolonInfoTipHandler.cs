/*
 * The tip dots of one of the player's eidolons (EidolonManager.GetTipHandler): an eidolon has one
 * only while the player owns it.
 */
public class EidolonInfoTipHandler
{
}
