/*
 * Sets playbackSpeed once at Start on this object's particle system and on every particle system
 * below it. The default of 0.5 runs them at half speed.
 */
using UnityEngine;

public class ParticleSpeed : MonoBehaviour {
	
	public float playbackSpeed = 0.5f;
	
	// Use this for initialization
	void Start () {
 
	  // Needs a ParticleSystem on this same object; otherwise this access fails.
	  gameObject.GetComponent<ParticleSystem>().playbackSpeed = playbackSpeed;
	  ParticleSystem[] particlesChild = gameObject.GetComponentsInChildren<ParticleSystem>();
		
		foreach(ParticleSystem particle in particlesChild){
			particle.playbackSpeed = playbackSpeed;
		}
	}

	private void SetSpeedRate()
	{

	}
	
}
