/*
 * A row of the guild spending rank: the rank (or span of ranks), the guild's name and one item cell
 * for each reward, made from the cell template under the reward grid.
 */
using UnityEngine;

public class ConsumptionRankItem : MonoBehaviour
{
	public UILabel rankLabel;
	public UILabel nameLabel;
	public UIGrid rewardGrid;
	public GameObject rewardTemplate;

	public void Init(ConsumptionRankInfo info, string name)
	{
		rankLabel.text = info.startRank == info.endRank ? info.startRank.ToString() : info.startRank + "-" + info.endRank;
		nameLabel.text = name;
		BJUtility.ClearChild(rewardGrid.gameObject);
		foreach (KnapsackItem item in info.Items)
			Base.KnapsackItemController.Create(rewardTemplate, rewardGrid.gameObject, item, false, false);
		rewardGrid.repositionNow = true;
	}
}
