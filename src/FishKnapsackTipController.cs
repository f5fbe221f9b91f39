/*
 * CreateFish ignores both arguments and always returns null; the panel path and layout fields are
 * only declared here.
 */
using UnityEngine;

public class FishKnapsackTipController
{
    private const string GUI_PATH = "Fish/FishKnapsackTipPanel";

    public UILabel fishRewardLabel;
    public Transform goodsTrans;

    public float miniGoodsY;
    public float miniLabelY;
    public float miniBgSizeY;

    public static FishKnapsackTipController CreateFish(string weakTip, SystemDelegate.GoDelegate callback)
    {
        return null;
    }
}
