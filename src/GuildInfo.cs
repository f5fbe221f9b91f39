/*
 * The player's guild (GuildManager.GetGuildInfo): the game only asks whether the player has one.
 */
public class GuildInfo
{
}
