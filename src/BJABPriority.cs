/*
 * How long a loaded asset bundle is kept: for the scene, or for the player's whole session.
 */
public enum BJABPriority
{
	scene,
	player
}
