/*
 * Applies the inspector's scale and color every frame to the caster, or to the targets when isCast
 * is false, once a skill player has been assigned. Values are reapplied only when they differ from
 * those last applied, so animating the fields drives the models.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Change pet color.
/// </summary>
public class TBDPropertyItemPlayer : TBDSkillItemPlayer {

    public bool isCast;
    public float scale = 1.0f;
    public Color playerColor = new Color(1,1,1,1);

    private float mLastScale = 1.0f;
    private Color mLastColor;

    public void Update() {
        if (skillPlayer_ == null || skillPlayer_.GetCastAgent().GetModel() == null) {
            return;
        }
        var agents = new List<TBDViewAgent>();
        agents.Add(skillPlayer_.GetCastAgent());
        if (!isCast) {
            agents = skillPlayer_.GetTargetAgents();
        }

        foreach(TBDViewAgent agent in agents)
        {
            Transform playerTransform = agent.GetPlayerObj().transform;
            // Scale is written only on change. Because mLastScale starts at 1, a scale left at 1
            // is never written.
            if (mLastScale != scale) {
                playerTransform.localScale = new Vector3(scale, scale, scale);
            }

            // The last color starts as the default Color, so the first update with any other color
            // repaints every child renderer. Using render.material gives each renderer its own
            // material instance.
            if (playerColor != mLastColor) {
                Renderer[] renders = playerTransform.gameObject.GetComponentsInChildren<Renderer>();
                foreach(Renderer render in renders) {
                    render.material.SetColor("_Color", playerColor);
                }
            }
             
        }
       
        mLastScale = scale;
        mLastColor = playerColor;
    }
}
