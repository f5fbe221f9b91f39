/*
 * Hides every direct child of the effect in Awake and shows them all again one frame later.
 * Without an Animator on this object, the children of its first child are used instead, so that
 * first child must exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectDelayActive : MonoBehaviour {
    private List<GameObject> mActiveObjs = new List<GameObject>();

    void Awake()
    {
        Animator animator = gameObject.GetComponent<Animator>();
        Transform root = transform;
        if (animator == null) {
            root = transform.GetChild(0);
        }
        for (int i = 0; i < root.childCount; i++) {
            Transform child = root.GetChild(i);
            mActiveObjs.Add(child.gameObject);
            child.gameObject.SetActive(false);
        }
        StartCoroutine(DelayActive());
    }

    IEnumerator DelayActive()
    {
        // yield return 0 waits exactly one frame before the children are shown.
        yield return 0;
        foreach (GameObject activeObj in mActiveObjs) {
            activeObj.SetActive(true);
        }
    }
}
