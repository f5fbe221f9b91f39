/*
 * Writes matColor to the named colour property of mMat every frame, also in edit mode, so
 * animating matColor tints the shared material.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MatColorAnim : MonoBehaviour {
	public Material mMat;
	public string colorName;
	public Color matColor;

	// Update is called once per frame
	void Update () 
	{
		if (mMat == null)
			return;
		// An empty name falls back to "_Color", and the field keeps that value afterwards.
		if (string.IsNullOrEmpty (colorName))
			colorName = "_Color";
		mMat.SetColor (colorName, matColor);
	}

}
