using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MainSceneTests
{
	[Fact]
	public void FirstRepliesFillTheCity()
	{
		using (TestGame g = new TestGame())
		{
			List<string> sent = g.Sent();
			foreach (string code in new[] { "1006", "2003", "2004", "1017", "3003", "5001", "7001", "9001", "12001" })
				Assert.Contains(code, sent);
			Assert.False(LoadingManager.instance.IsLoading);
			Assert.Empty(EngineLoop.Exceptions);
			// the buildings: the headquarters, and an iron and an oil field on the first field tiles
			Assert.Equal("3", TestGame.Label("BuildingManager/CastleObj/level_Label"));
			Assert.Equal("2", TestGame.Label("BuildingManager/ResObj/Tile0/level_label"));
			Assert.Equal("building_oil", GameObject.Find("BuildingManager/ResObj/Tile1/tile_bg").GetComponent<UISprite>().spriteName);
			// the player and the top bar
			Assert.Equal("Commander", CommonData.player_online_info.CharName);
			Assert.Equal("12000", TestGame.Label("PlayerInfoManager/IronLabel"));
			Assert.Equal("250", TestGame.Label("PlayerInfoManager/DiamondLabel"));
			// the army and the items
			Assert.Equal("200", TestGame.Label("SoldierManager/troop_root/Troop1_1/num_label"));
			Assert.Equal(5u, ((GAMECMD.ItemUnit)ItemsManager.ItemMap[3002u]).nNum2);
		}
	}

	[Fact]
	public void UnknownReplyIsDroppedAndMissingReplyWarns()
	{
		using (TestGame g = new TestGame())
		{
			// a command no case lists, then a known one: the first is dropped, the stream stays in step
			g.Server.Push(new byte[] { 6, 0x3f, 0xea, 0, 0, 1, 2, 3 });
			g.Server.Push(GameServer.ReplyFile.Packet(GameServer.ReplyFile.Tokens("1006 GAMECMD.STC_GAMECMD_GET_CHAR_ATB_T nRst1=0 szName4=Commander nIron7=500")));
			g.Idle();
			Assert.Empty(EngineLoop.Exceptions);
			Assert.Equal("500", TestGame.Label("PlayerInfoManager/IronLabel"));

			// an awaited reply that never comes: the mark goes after 30 s with the time-out warning
			g.On("5001");
			ItemsManager.instance.ReqItemData();
			LoadingManager.instance.AddLoadingCmd(5001);
			g.Host.Step(30 * 30 - 10);
			Assert.True(LoadingManager.instance.IsLoading);
			g.Host.Step(20);
			Assert.False(LoadingManager.instance.IsLoading);
			Assert.Equal("The server did not answer in time. Please try again.", TestGame.Label("PopWindow/PopWarnWin/pop_text"));
		}
	}
}
