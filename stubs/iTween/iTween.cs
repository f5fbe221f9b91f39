// Stand-in for the iTween animation plugin: MoveTo adds an iTween component that moves its object along a
// path over "time" seconds of game time on the frame loop, at even speed per path segment, then sends the
// "oncomplete" message to "oncompletetarget".
// Looking along the path and easing are not shown here.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3[] mPath;
	float mTime;
	float mElapsed;
	string mOnComplete;
	GameObject mOnCompleteTarget;

	/// <summary>The arguments as a table, keys in lower case as iTween reads them.</summary>
	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.mPath = (Vector3[])args["path"];
		tween.mTime = System.Convert.ToSingle(args["time"]);
		tween.mOnComplete = (string)args["oncomplete"];
		tween.mOnCompleteTarget = (GameObject)args["oncompletetarget"];
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		float t = mTime > 0f ? Mathf.Min(1f, mElapsed / mTime) : 1f;
		float along = t * (mPath.Length - 1);
		int i = Mathf.Min(mPath.Length - 2, (int)along);
		transform.position = mPath.Length == 1 ? mPath[0] : Vector3.Lerp(mPath[i], mPath[i + 1], along - i);
		if (t < 1f)
			return;
		Destroy(this);
		if (mOnCompleteTarget != null)
			mOnCompleteTarget.SendMessage(mOnComplete);
	}
}
