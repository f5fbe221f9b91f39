/*
 * Serializable pair that links a mount key string to an effect mount object in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class EffectMountPair{
    public string mountKey;
    public GameObject effectMountObj;
}
