/*
 * Plays a loot-box drop animation after delayTime and then destroys its own object. An optional
 * TBDViewAgent is told through SetIsPlaying when playback starts and when it ends, so SetViewAgent
 * must be called before Play.
 */
using UnityEngine;
using System.Collections;

public class DropBoxController : MonoBehaviour {
    public Animation animation;
    public float delayTime = 0;
    public float destoryTime = 0.2f;
    protected bool isFinish = false;
    protected TBDViewAgent agent;

    // Use this for initialization
    void Awake() {
        this.animation = this.GetComponent<Animation>();
    }

    // Use this for initialization
    void Start() {
		
	}

    public void SetViewAgent(TBDViewAgent inAgent) {
        this.agent = inAgent;
    }

    public void Play() {
        // When there is no Animation or delayTime is zero or less, nothing plays and the object is
        // not destroyed.
        if(this.animation != null && this.delayTime > 0) {
            StartCoroutine(this.PlayImpl());
        }
    }

    protected IEnumerator PlayImpl()
    {
        if (this.agent != null) {
            this.agent.SetIsPlaying(true);
        }    
        yield return new WaitForSeconds(this.delayTime);
        this.animation.Play();
        // Polls once a frame until the clip stops, then waits destoryTime more before clearing the
        // playing flag.
        while (this.animation.isPlaying) {
            yield return null;
        }

        if (this.destoryTime > 0) {
            yield return new WaitForSeconds(this.destoryTime);
        }

        if (this.agent != null) {
            this.agent.SetIsPlaying(false);
        }    
        GameObject.Destroy(this.gameObject);
	}
}
