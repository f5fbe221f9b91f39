/*
 * Copies the inspector's fog fields into the global RenderSettings once at Start and again on any
 * later frame where a value differs. It runs in edit mode too, so animating these fields animates
 * the scene fog and shows the change in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FogAnimation : MonoBehaviour {
	public bool fogOpen;
	public float fogStartDistance;
	public float endDistance;
	public float fogDestiny;
	public FogMode fogMode; 
 	public Color fogColor; 	
	
	// Use this for initialization
	void Start () {
	  
		RenderSettings.fog = fogOpen;
		RenderSettings.fogStartDistance = fogStartDistance;
		RenderSettings.fogEndDistance = endDistance;
		RenderSettings.fogDensity = fogDestiny;
		RenderSettings.fogMode = fogMode;
		RenderSettings.fogColor = fogColor;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Each setting is written only when it differs from the current global value.
		if(  RenderSettings.fog != fogOpen){
		  RenderSettings.fog = fogOpen;
		}
		
		if( RenderSettings.fogStartDistance != fogStartDistance){
		   RenderSettings.fogStartDistance = fogStartDistance;
		}
		
		if( RenderSettings.fogEndDistance != endDistance){
			RenderSettings.fogEndDistance = endDistance;
		}
		
		if( RenderSettings.fogDensity != fogDestiny){
			RenderSettings.fogDensity = fogDestiny;
		}
		
		if( RenderSettings.fogMode != fogMode){
			RenderSettings.fogMode = fogMode;
		    
		}
		
		if( RenderSettings.fogColor != fogColor){
			RenderSettings.fogColor = fogColor;
		}
	    
	}
}
