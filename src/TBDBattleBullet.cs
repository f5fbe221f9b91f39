/*
 * Projectile effect. Create instantiates the prefab, adds EffectDelayActive and calls Init, which
 * aims at a target agent's shot point or at a fixed point. Update then moves the bullet in a
 * straight line at constant speed, or along a Bezier curve, until maxTime_ runs out; a trigger hit
 * on the target's player object can end it sooner. Either ending calls Explode, which spawns
 * preExplosion at endPos after delayTime and destroys the bullet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TBDBattleBullet : MonoBehaviour
{
    protected bool isFinish_ = false;
    protected TBDViewAgent target_;
    public Vector3 targetOffset = Vector3.zero;
    public float maxTime_ = 3.0f;
	public float offsetTime = 0f;
    public GameObject preExplosion;
    public GameObject ball;
    public bool isLine = true;
    public Vector3 ctrlOnePointOffSet= Vector3.zero;
    public Vector3 ctrlTwoPointOffSet = Vector3.zero;
    public float delayTime = -0.1f;
    protected Vector3 startPos;
    protected Vector3 endPos;
    protected float moveTime = 0.0f;
    private float speed_;
    protected Bezier mBezier;
	public bool isUseSelfAnim = false;
	

	public static TBDBattleBullet Create(GameObject shotPointObj, Vector3 offset, float shotTime, TBDViewAgent target, GameObject preBullet)
    {
        GameObject newBullet = GameObject.Instantiate(preBullet);
        TBDBattleBullet battleBullet = newBullet.GetComponent<TBDBattleBullet>();
        newBullet.AddComponent<EffectDelayActive>();
        battleBullet.Init(shotPointObj, offset, shotTime, target);
        return battleBullet;
    }

    public static TBDBattleBullet Create(GameObject shotPointObj, Vector3 offset, float shotTime, Vector3 targetPoint, GameObject preBullet)
    {
        GameObject newBullet = GameObject.Instantiate(preBullet);
        TBDBattleBullet battleBullet = newBullet.GetComponent<TBDBattleBullet>();
        newBullet.AddComponent<EffectDelayActive>();
        battleBullet.Init(shotPointObj, offset, shotTime, targetPoint);
        return battleBullet;
    }

    protected void Init(GameObject shotPointObj, Vector3 offset, float shotTime, TBDViewAgent target){
        // The target is kept so that OnTriggerEnter can recognise a hit on it.
        this.target_ = target;
        // The bullet takes the shot point's layer, and the aim point is the target's shot point
        // plus targetOffset.
        NGUITools.SetLayer(this.gameObject, shotPointObj.layer);
        // A shot point turned more than 10 degrees about y flips the z of targetOffset.
        if (shotPointObj.transform.localEulerAngles.y > 10) {
            this.targetOffset.z = - this.targetOffset.z;
        }
        //只负责发射
        this.Init(shotPointObj, offset, shotTime, this.target_.GetModel().GetShotPoint() + targetOffset);
    }

    protected void Init(GameObject shotPointObj, Vector3 offset, float shotTime, Vector3 inEndPos) {
        this.endPos = inEndPos;
        // The offset is added once in world space and once more in the shot point's local space.
        // That world position becomes startPos, and the bullet is then unparented at that spot.
        this.gameObject.transform.position = shotPointObj.transform.position + offset;
        this.gameObject.transform.parent = shotPointObj.transform;
        this.gameObject.transform.localPosition = this.gameObject.transform.localPosition + offset;
        this.startPos = this.gameObject.transform.position;
        this.gameObject.transform.parent = null;
        this.gameObject.transform.position = startPos;
        // Facing the target sets the direction that straight mode moves along.
        this.gameObject.transform.forward = endPos - startPos;
        // Example: 6 units with shotTime 0.5 gives a speed of 12 per second, so shotTime must be
        // above zero. The flight lasts shotTime plus offsetTime, so a positive offsetTime carries
        // a straight bullet past endPos.
        speed_ = Vector3.Distance(endPos, startPos) / shotTime;
		//加上发射时间
		maxTime_ = shotTime + offsetTime;
		if(isUseSelfAnim)
		{
			// With isUseSelfAnim, a straight bullet stays in place while its timer counts down.
			speed_ = 0;
		}
		if(!isLine)
		{
			// The control points are startPos and endPos, each shifted by its own offset.
			mBezier = new Bezier(startPos, startPos+ctrlOnePointOffSet, endPos+ctrlTwoPointOffSet, endPos);
		}
    }

    void Awake()
    {
		
    }

    void OnDestroy()
    {
		
    }

    void Update()
    {
		if(!isFinish_)
		{
			if(isLine)
			{
				this.transform.position += this.transform.forward * speed_ * Time.deltaTime;
				this.maxTime_ -= Time.deltaTime;
				if (this.maxTime_ < 0)
				{
					isFinish_ = true;
					Explode();
				}
			}
			else
			{
				moveTime += Time.deltaTime;
				// Progress is moveTime divided by maxTime_: 0.3 s into a 1.2 s flight samples the
				// curve at 0.25.
				transform.position = mBezier.GetPointAtTime(moveTime/maxTime_, true);
				if(moveTime >maxTime_)
				{
					isFinish_=true;
					Explode();
				}
			}
		}
    }

    public void OnTriggerEnter(Collider collision)
    {
        // Only bullets created with a target agent react to hits, and only to that agent's player
        // object.
        if (!isFinish_ && target_ != null && collision.gameObject == target_.GetPlayerObj()) {
            //击中
            isFinish_ = true;
            Explode();
        }
    }

    protected IEnumerator TriggerExplode() {
        // With delayTime at zero or below (the default is -0.1), the explosion is spawned in the
        // same frame.
        if (this.delayTime > 0) {
            yield return new WaitForSeconds(this.delayTime);
        }

        GameObject explosion = GameObject.Instantiate(preExplosion);
        // The explosion appears at endPos, not at the bullet's current position, even after an
        // early hit.
        explosion.transform.position = endPos;
        GameObject.Destroy(this.gameObject);
        yield return 0;
    }
    private void Explode()
    {
        StartCoroutine(TriggerExplode());
    }

    public bool IsFinish()
    {
        return isFinish_;
    }

}
