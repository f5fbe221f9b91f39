/*
 * A failed firecracker claim (sc 2801) only shows the click mask for one frame. A successful claim
 * spends one firecracker, swaps the effects and gives its 150 of item 1002 after 1.6 s of game
 * time, then destroys the holder.
 */
using UnityEngine;
using Xunit;

public class ActivityTests : EngineTest
{
	[Fact]
	public void FirecrackerClaimGoesToTheServerAndItsRewardIsApplied()
	{
		ActivityDataManager.instance.curFireNum = 2;
		GameObject holder = Object.Instantiate(Resources.Load<GameObject>("Firecracker"));
		FirecrackerController fire = holder.GetComponentInChildren<FirecrackerController>();
		Assert.False(fire.maskCollider.activeSelf);
		Reply(23013, "{\"sc\":2801}");
		fire.gameObject.SendMessage("OnClick");
		fire.RequestReward();
		Assert.Equal(new[] { "23013 {\"holidayType\":1,\"eventId\":20}" }, GameServer.requests);
		Assert.True(fire.maskCollider.activeSelf);
		FrameLoop.Frame();
		Assert.False(fire.maskCollider.activeSelf);
		Assert.Equal(2, ActivityDataManager.instance.curFireNum);

		Reply(23013, "{\"sc\":0,\"items\":[{\"type\":1002,\"num\":150}]}");
		fire.RequestReward();
		FrameLoop.Frame();
		Assert.Equal(1, ActivityDataManager.instance.curFireNum);
		Assert.True(fire.effect2.activeSelf);
		Assert.False(fire.effect1.activeSelf);
		Assert.Equal(0, KnapsackManager.GetInstance().GetItemNum(1002));
		// The reward is held back until the effect has run. After 1.6 s the items arrive, the tip
		// appears and the holder is gone.
		FrameLoop.Run(1.6f);
		Assert.Equal(150, KnapsackManager.GetInstance().GetItemNum(1002));
		Assert.Equal("item_1002_name +150", FindActive("weak_tip_label").GetComponent<UILabel>().text);
		Assert.True(holder == null);
	}
}
