// Stand-in for NGUI's UIAtlas: a sprite atlas is art, so it is only a named asset here.
public class UIAtlas : UnityEngine.Object
{
}
