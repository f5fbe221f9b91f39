/*
 * A projectile fired from the cannon. Create clones the bullet prefab and places it at the
 * cannon's position and angle under the shared tool holder. Update then flies it straight along
 * its own up axis at the configured speed, and removes it once it leaves the sea (the sea camera's
 * view). The first trigger contact with a fish-tagged collider, or a collider whose direct parent is
 * tagged fish, spawns a net and removes the bullet.
 */
using UnityEngine;

/// <summary>
/// 发送出去的小球
/// </summary>
public class FishBullet : MonoBehaviour {

    /// <summary>
    /// 网 预制物
    /// </summary>
    public GameObject preFishNet;

    /// <summary>
    /// 炮台配置，仅仅用于获取炮台信息
    /// </summary>
    private FishCannonConfig fishCannonConfig_;

    /// <summary>
    /// 炮台，仅仅用于获取位置信息
    /// </summary>
    private GameObject cannonObj_;

    private bool isHit_;

	public static FishBullet Create(GameObject preBullet, GameObject cannonObj)
	{
		GameObject go = GameObject.Instantiate(preBullet);
		FishBullet fishBullet = go.GetComponent<FishBullet>();
        fishBullet.Init(cannonObj);
		return fishBullet;
	}

    /// <summary>
    /// 发射 - 产生子弹
    /// </summary>
    /// <param name="cannonObj"></param>
    private void Init(GameObject cannonObj)
    {
        cannonObj_ = cannonObj;
        fishCannonConfig_ = FishManager.GetInstance().GetFishCannonConfig();

        // Assigning transform.parent keeps world scale, so the prefab's local scale is saved
        // before reparenting and put back after it.
        Vector3 scale = transform.localScale;
        transform.parent = FishManager.GetInstance().GetToolHolder();
        transform.localScale = scale;

        transform.position = cannonObj.transform.position;
        transform.localEulerAngles = new Vector3(0, 0, cannonObj.transform.localEulerAngles.z);

        Vector3 localPos = transform.localPosition;
        localPos.z++;
        transform.localPosition = localPos;
    }

    public void Start () {
    }
	
	public void Update () {
        // Speed is in units per second: with bulletSpeed_ at 2 and a 0.02 s frame, the bullet
        // moves 0.04 units.
        transform.position += Time.deltaTime * fishCannonConfig_.bulletSpeed_ * transform.up;
        Vector3 view = FishManager.GetInstance().seaCamera.WorldToViewportPoint(transform.position);
        if (view.x < 0 || view.x > 1 || view.y < 0 || view.y > 1)
            Destroy(gameObject);
    }

    public void OnTriggerEnter(Collider collision)
    {
        if (!isHit_ && (collision.gameObject.CompareTag("fish") || 
            (collision.transform.parent != null && collision.transform.parent.gameObject.CompareTag("fish"))))
        {
            isHit_ = true;
            FishNet.Create(preFishNet, this);
            Destroy(gameObject);
        }
    }
}
