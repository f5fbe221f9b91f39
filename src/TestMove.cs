/*
 * Inspector test hook: ticking isMove calls moveAction.MoveToIndex once with moveIndex, and the
 * flag then clears itself.
 */
using UnityEngine;

public class TestMove : MonoBehaviour {

	public UIMoveToItemAction moveAction;
	public int moveIndex;
	public bool isMove;
	// Use this for initialization
	void Start () {
     
	}
	
	// Update is called once per frame
	void Update () {
	   if(isMove)
		{
			moveAction.MoveToIndex(moveIndex, false, 1); 
			isMove = false;
		}

	}
}
