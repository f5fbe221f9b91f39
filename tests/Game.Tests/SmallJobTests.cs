/*
 * Each test checks one small job on its own, touching only the console, the event center or a
 * singleton. Singletons are read twice to show that they are shared, and that a new one is made
 * only after Discard.
 */
using System;
using System.IO;
using Base;
using UnityEngine;
using Xunit;

public class SmallJobTests : EngineTest
{
	[Fact]
	public void TestPauseLogsTheFormulasValue()
	{
		// Console output is captured and restored in finally, so a failing frame cannot leave it
		// redirected for later tests.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			NewObject("pause", typeof(TestPause));
			FrameLoop.Frame();
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Equal("11", log.ToString().Trim());
		// Multiplication binds before subtraction: 3 * 3 = 9, then 2 - 9 = -7.
		Assert.Equal(-7, Formula.Compute("2 - 3 * 3"));
	}

	[Fact]
	public void FormulaTableKeepsTheFirstJsonItWasGiven()
	{
		TBBattleFromulaManager first = TBBattleFromulaManager.GetInstance(JsonValue.Parse("[{\"key\":\"hurt\",\"value\":\"atk * 2\"}]"));
		Assert.Same(first, TBBattleFromulaManager.GetInstance());
		// The later GetInstance with an empty table is ignored, so the key from the first JSON
		// still answers.
		Assert.Equal("atk * 2", TBBattleFromulaManager.GetInstance(JsonValue.Parse("[]")).GetFromulaByKey("hurt"));
	}

	[Fact]
	public void WarehouseStringsAreRebuiltAfterDiscard()
	{
		WarehouseString strings = WarehouseString.GetInstance();
		Assert.Same(strings, WarehouseString.GetInstance());
		strings.Discard();
		Assert.NotSame(strings, WarehouseString.GetInstance());
	}

	[Fact]
	public void LayerChangeMovesTheTreeUntilDestroyed()
	{
		GameObject effect = NewObject("effect", typeof(TBLayerChangeProp));
		GameObject spark = NewObject("spark");
		spark.transform.SetParent(effect.transform);
		EventNotificationCenter.GetInstance().Broadcast("battle_change_layer", 9);
		Assert.Equal(9, effect.layer);
		Assert.Equal(9, spark.layer);
		// Once the prop is destroyed and a frame has passed, it no longer follows the broadcast,
		// so the child keeps layer 9.
		UnityEngine.Object.Destroy(effect);
		FrameLoop.Frame();
		EventNotificationCenter.GetInstance().Broadcast("battle_change_layer", 8);
		Assert.Equal(9, spark.layer);
	}

	[Fact]
	public void FriendRefreshFillsAMissingNameAndReportsEachChangeOnce()
	{
		FriendData friend = new FriendData(JsonValue.Parse("{\"gpId\":\"f1\",\"icon\":1,\"level\":5}"));
		int reported = -1;
		friend.refreshCallback = s => reported = s;
		friend.RefreshData(new FriendData(JsonValue.Parse("{\"gpId\":\"f1\",\"name\":\"Ann\",\"icon\":2,\"level\":5}")));
		Assert.Equal("Ann", friend.name);
		// The refresh reports the name and icon changes together as one flag set; the level is
		// equal, so it is not included.
		Assert.Equal((int)(CustomInfoDataState.Name | CustomInfoDataState.Icon), reported);
		// The state reads 0 after the report, and sex is Male when neither JSON gives one.
		Assert.Equal(0, friend.GetState());
		Assert.Equal((int)AvatarSex.Male, friend.sex);
	}
}
