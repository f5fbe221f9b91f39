/*
 * Skill step that fires TBDBattleBullet projectiles from the caster's effect mount and then waits
 * finishTime, which is also each bullet's flight time. With isInSide, a single bullet flies to the
 * target team's effect anchor. Otherwise one bullet is fired per target, or, with isReconvert,
 * from each target's mount back at the caster.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TBDBulletItemPlayer : TBDSkillItemPlayer {
    public bool isReconvert;
    public Vector3 offset = new Vector3(0, 0, 0);
    public bool isInSide;
    public string effectMountID;
    public GameObject preBullet;
    public string layer;
	
	override public IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
	{
        this.skillPlayer_ = skillPlayer;
	    TBDViewAgent castAgent = skillPlayer.GetCastAgent();
        GameObject mountObj = castAgent.GetMountEffectObj(this.effectMountID);
        List<TBDViewAgent> targetAgents = skillPlayer.GetTargetAgents();
        if (isInSide && targetAgents.Count > 0) {
            // The first target's side picks the anchor, so with no target there is no bullet.
            GameObject teamAnchor = TBViewBattleData.GetInstance().GetTeamAnchorForEffect(targetAgents[0].IsAttack());
            Vector3 targetPos = teamAnchor.transform.position;
            TBDBattleBullet battleBullet = TBDBattleBullet.Create(mountObj, this.offset, finishTime, targetPos, this.preBullet);
            //设置特效的层
            this.SetBulletLayer(battleBullet);
        } else {
            TBDViewAgent des = null;
            foreach(TBDViewAgent perTargetAgent in targetAgents)
            {
                if (isReconvert) {
                    des = castAgent;
                    // In reverse mode, mountObj is replaced by each target's mount in turn.
                    mountObj = perTargetAgent.GetMountEffectObj(this.effectMountID);
                } else {
                    des = perTargetAgent;
                }
                TBDBattleBullet battleBullet = TBDBattleBullet.Create(mountObj, this.offset, finishTime, des, this.preBullet);
                //设置特效的层
                this.SetBulletLayer(battleBullet);
            }
        }
        yield return new WaitForSeconds(this.finishTime);
	}
	
    private void SetBulletLayer(TBDBattleBullet battleBullet) {
        GameObject go = battleBullet.gameObject;
        // The bullet's layer changes only when a layer name is set. Otherwise an anchor bullet
        // keeps the prefab's layer and a target bullet keeps its mount's layer.
        int curLayer = this.skillPlayer_.GetLayer();
        if (!string.IsNullOrEmpty(layer)) {
            curLayer = LayerMask.NameToLayer(layer);
            NGUITools.SetLayer(go, curLayer);
        }
    }
}
