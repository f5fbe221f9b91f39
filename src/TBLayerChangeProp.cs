/*
 * Moves this object and all its children to the layer number sent with the battle_change_layer
 * event. The listener is active from Awake until OnDestroy.
 */
using UnityEngine;

public class TBLayerChangeProp : MonoBehaviour {
	void Awake()
	{
		EventNotificationCenter.GetInstance().AddListener<int>("battle_change_layer", Refresh);
	}

	void OnDestroy()
	{
		EventNotificationCenter.GetInstance().RemoveListener<int>("battle_change_layer", Refresh);
	}

	void Refresh(int curLayer)
	{
		gameObject.layer = curLayer;
		NGUITools.SetChildLayer(this.transform, curLayer);
	}
}
