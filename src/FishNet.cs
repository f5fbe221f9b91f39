/*
 * The net a bullet opens where it hits: it stays for lifeTime seconds, sized by the cannon's net
 * scale, and catches each fish its box touches with the chance of the fish's caught rate times the
 * cannon's. A caught fish adds its score (times the session's cannon rate) and its count to the
 * session, drops one of the session's treasures with the fish's drop rate while any are left, and
 * leaves its group (the group goes with its last fish).
 */
using UnityEngine;

public class FishNet : MonoBehaviour
{
	public float lifeTime = 0.5f;

	public static FishNet Create(GameObject netPrefab, FishBullet bullet)
	{
		GameObject go = Instantiate(netPrefab);
		Vector3 scale = go.transform.localScale * FishManager.GetInstance().GetFishCannonConfig().netScale_;
		go.transform.parent = FishManager.GetInstance().GetToolHolder();
		go.transform.localScale = scale;
		go.transform.position = bullet.transform.position;
		FishNet net = go.GetComponent<FishNet>();
		Destroy(go, net.lifeTime);
		return net;
	}

	void OnTriggerEnter(Collider other)
	{
		Transform fish = other.transform;
		FishGroup group = fish.parent != null ? fish.parent.GetComponent<FishGroup>() : null;
		if (group == null)
			return;
		FishManager manager = FishManager.GetInstance();
		FishConfig config = manager.GetFishConfig(group.id);
		if (Random.Range(0f, 1f) >= config.caughtRate_ * manager.GetFishCannonConfig().caughtRate_)
			return;
		FishInfo info = manager.GetFishInfo();
		info.AddScore((int)(config.score_ * info.GetCannonRate()));
		info.IncFishCount(group.id);
		if (info.GetTreasureCount() > 0 && Random.Range(0f, 1f) < config.treasureRate_)
			info.DecTreasureCount();
		fish.gameObject.SetActive(false);
		bool fishLeft = false;
		foreach (Transform child in group.transform)
			fishLeft |= child.gameObject.activeSelf;
		Destroy(fishLeft ? fish.gameObject : group.gameObject);
		manager.SaveLog();
	}
}
