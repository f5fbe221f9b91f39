/*
 * Scrubs a camera animation by hand. Horizontal drags and an on-screen vertical slider both set
 * percentage in the range 0 to 1, and each OnGUI pass samples the clip at that fraction of its
 * length. Drags come from the global UICamera event when eventContainer is empty, otherwise from
 * that object's listener.
 */
using UnityEngine;

public class BattleCameraMove : MonoBehaviour {
	
	public GameObject eventContainer ;
	public float percentage = 0 ;
	public float defaultPercentage = 0 ;
	
	public Animation animation;
	public float sensertive = 0.001f;
	
	
	// Use this for initialization
	void Awake () {
		if(eventContainer == null)
		{
			UICamera.onDrag += ScreenDraging;
		}
		else
		{
			UIEventListener.Get(eventContainer).onDrag += ScreenDraging;
		}
		
		// The clip is rewound to time zero and stopped at once; from then on it moves only through
		// Sample in OnGUI.
		animation[animation.clip.name].time = 0.0f;
		animation.Play();
		
		animation.Stop();
	}
	
	void OnDestroy()
	{
		// The subscription made in Awake is undone here.
		if(eventContainer == null)
		{
			UICamera.onDrag -= ScreenDraging;
		}
		else
		{
			UIEventListener.Get(eventContainer).onDrag -= ScreenDraging;
		}
	}
	
	void OnGUI () {
		{
			percentage = GUI.VerticalSlider( new Rect(Screen.width - 20, 20, 15, Screen.height - 40), percentage, 1f, 0f);
		}
		// Example: percentage 0.25 on a 4-second clip samples at 1 second. The state is enabled
		// only around Sample, so the clip never runs on its own.
		animation[animation.clip.name].time  = percentage * animation.clip.length;
		animation[animation.clip.name].enabled = true;
		animation.Sample();
		animation[animation.clip.name].enabled = false;
	}
	
	void ScreenDraging(GameObject go, Vector2 delta){
		
		// With sensertive 0.001, a 200-pixel drag moves percentage by 0.2, and the result is then
		// clamped to 0..1.
		percentage += delta.x * sensertive;
		percentage = percentage < 0? 0:percentage;
		percentage = percentage > 1? 1:percentage;
		
	}
}
