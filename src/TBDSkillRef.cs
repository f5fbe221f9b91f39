/*
 * Holds a reference to another skill object set in the inspector.
 */
using UnityEngine;

/// <summary>
/// Tbd skill ref.
/// </summary>
public class TBDSkillRef : MonoBehaviour {

    public GameObject realSkillObj;

}
