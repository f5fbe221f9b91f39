/*
 * Drives one group of fish along a path. StartSwim picks a route, places the group at its first
 * point and starts a linear iTween move for every child along that route, shifted by the child's
 * horizontal offset. When any child finishes, OnComplete destroys the whole group.
 */
using System.Collections;
using UnityEngine;

public class FishGroup : MonoBehaviour {

	public int id;

	public FishPathParam[] specialPaths = null;
	public float moveTime = 15;
	public float lookTime = 0.2f;

	public virtual void StartSwim(FishPathParam pathParam, float depth, float sceneSpeedRate)
	{
		// 获取路径
		FishPathParam chosenPath = pathParam;
		if (specialPaths != null)
		{
			FishPathParam[] totalPaths = new FishPathParam[1 + specialPaths.Length];
			System.Array.Copy(specialPaths, totalPaths, specialPaths.Length);
			totalPaths[specialPaths.Length] = pathParam;

			// The given path is one more candidate next to the special ones, chosen uniformly:
			// with two special paths, each of the three has a one-in-three chance.
			chosenPath = totalPaths[Random.Range(0, totalPaths.Length)];
		}
		Vector3[] path = chosenPath.GetPath(depth);
		transform.position = path[0];

		// 分配速度
		foreach (Transform child in transform)
		{
			// 根据路径，给子对象设置
			Vector3[] childPath = GetChildPath(path, child);

			// 设置动画
			Hashtable param = iTween.Hash("path", childPath, "time", moveTime * sceneSpeedRate, "orienttopath", true,
				"lookTime", lookTime, "easetype", "linear", "oncomplete", "OnComplete", "oncompletetarget", gameObject);
			iTween.MoveTo(child.gameObject, param);
		}

		BoxCollider[] boxs = transform.GetComponentsInChildren<BoxCollider>();
		foreach (BoxCollider box in boxs)
		{
			if (box.transform == transform)
				continue;

			Vector3 offset = box.transform.InverseTransformPoint(Vector3.zero);
			Vector3 center = box.center;
			// Each child box keeps its x and z centre but moves along its own y axis to where the
			// world origin lies in that child's space; the group's own box is skipped.
			center.y = offset.y;
			box.center = center;
		}
	}

	public Vector3[] GetChildPath(Vector3[] path, Transform childTrans)
	{
		Vector3 offset = childTrans.localPosition;
		offset.y = 0;	// 有一个群体模型忘记置0了

		Vector3[] updatePath = new Vector3[path.Length];
		for (int i = 0; i < path.Length; i++)
		{
			updatePath[i] = path[i] + offset;
		}

		return updatePath;
	}

	public void OnComplete()
	{
		// 当路程结束
		Destroy(gameObject);
	}

    public float GetZSize()
    {
        BoxCollider boxCollider = GetComponent<BoxCollider>();
        return boxCollider.size.y;
    }

	public virtual int GetEmergeRate()
	{
		return 1;
	}
}
