/*
 * What a scene does with the UI it came from when it is left.
 */
public enum SceneBackUIState
{
	none,
	removeContent
}
