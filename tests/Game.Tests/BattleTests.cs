using System.Collections.Generic;
using Xunit;

public class BattleTests
{
	static BattleMatrixData Unit(bool attack, int x, int y, int id, float atk, int num, float def, int accurate = 0, int crit = 0, int avoid = 0)
	{
		return new BattleMatrixData { Attack = attack, PosX = x, PosY = y, SoldierID = id, Atk = atk, Num = num, OriginalNum = num, Def = def, Accurate = accurate, Crit = crit, Avoid = avoid };
	}

	static FleetSupportData NoFleet()
	{
		return new FleetSupportData();
	}

	/// <summary>Replays to the end; gives every volley the attacker's front unit fired, and the result bytes.</summary>
	static List<BattleTickData> Replay(BattleMatrixData[] atk, BattleMatrixData[] def, List<SoldierCounterData> counters, int seed, out ServerBattleRst rst)
	{
		List<BattleTickData> ticks = new List<BattleTickData>();
		BattleLogicManager logic = new BattleLogicManager();
		logic.InitialData(atk, NoFleet(), def, NoFleet(), counters, seed, true);
		logic.ShowAnimationCallBack = t => { if (t.AttackData.Attack) ticks.Add(t); };
		rst = DataConvert.ByteToStruct<ServerBattleRst>(logic.StartBattle());
		return ticks;
	}

	[Fact]
	public void HitsCriticalsCountersKillsAndCarriedDamageFollowTheRules()
	{
		// A sure hit (accuracy 0 - avoid 0 + 100), no critical: 13 damage against Def 6 kills 2 and
		// carries 1; the next volley does 13 + 1 = 14: kills 2, capped at the 1 left. The attacker wins.
		ServerBattleRst rst;
		List<BattleTickData> ticks = Replay(
			new[] { Unit(true, 0, 0, 1, 13, 1, 1000) },
			new[] { Unit(false, 0, 0, 1, 0, 3, 6) }, new List<SoldierCounterData>(), 7, out rst);
		Assert.Equal(13, ticks[0].DefenseData[0].Hurt);
		Assert.Equal(1, ticks[0].DefenseData[0].Num);
		Assert.Equal(1f, ticks[0].DefenseData[0].LastHurt);
		Assert.Equal(0, ticks[1].DefenseData[0].Num);
		Assert.Equal(1, rst.BattleResult1);

		// A sure critical (crit 100 - resistance 0) with a counter of 1.5: 10 x 2 x 1.5 x 2 = 60 against
		// Def 7: 8 killed, 4 carried.
		ticks = Replay(
			new[] { Unit(true, 0, 0, 1, 10, 2, 1000, crit: 100) },
			new[] { Unit(false, 0, 0, 2, 0, 100, 7) },
			new List<SoldierCounterData> { new SoldierCounterData { SoldierID1 = 1, CounterSoldierID2 = 2, CounterRate3 = 1.5f } }, 7, out rst);
		Assert.True(ticks[0].DefenseData[0].Crit);
		Assert.Equal(60, ticks[0].DefenseData[0].Hurt);
		Assert.Equal(92, ticks[0].DefenseData[0].Num);
		Assert.Equal(4f, ticks[0].DefenseData[0].LastHurt);

		// A sure miss (avoid 200) never kills: the round limit is reached and the defender wins.
		ticks = Replay(
			new[] { Unit(true, 0, 0, 1, 10, 2, 1000) },
			new[] { Unit(false, 0, 0, 1, 0, 5, 7, avoid: 200) }, new List<SoldierCounterData>(), 7, out rst);
		Assert.True(ticks.TrueForAll(t => t.DefenseData[0].Miss));
		Assert.Equal(2, rst.BattleResult1);
	}

	[Fact]
	public void TheSameSeedReplaysTheSame()
	{
		// Accuracy -50 gives a one-in-two hit: the draws decide, and the same seed draws the same.
		string Run(int seed)
		{
			ServerBattleRst rst;
			List<BattleTickData> ticks = Replay(
				new[] { Unit(true, 0, 0, 1, 5, 10, 1000, accurate: -50), Unit(true, 1, 1, 2, 5, 10, 1000, accurate: -50) },
				new[] { Unit(false, 0, 0, 1, 1, 30, 20), Unit(false, 0, 2, 3, 1, 30, 20) }, new List<SoldierCounterData>(), seed, out rst);
			return rst.BattleResult1 + ":" + string.Join(",", ticks.ConvertAll(t => t.DefenseData.Length == 0 ? "-" : t.DefenseData[0].Miss + "/" + t.DefenseData[0].Num));
		}
		Assert.Equal(Run(12345), Run(12345));
		Assert.NotEqual(Run(12345), Run(54321));
	}

	[Fact]
	public void BattleResultIsSeenFromThePlayersSide()
	{
		CommonData.player_online_info.AccountID = 5;
		CommonData.player_online_info.CharName = "Ann";
		BattleManager bm = BattleManager.Instance;
		Assert.True(bm.CheckBattleRst(new CombatData { nCombatResult = 1, AttackerAccountID = 5 }));
		Assert.False(bm.CheckBattleRst(new CombatData { nCombatResult = 1, AttackerAccountID = 9 }));
		Assert.True(bm.CheckBattleRst(new CombatData { nCombatResult = 2, AttackerAccountID = 9 }));
		// Type 109 names the player as its object: the result is already the player's own.
		Assert.True(bm.CheckBattleRst(new CombatData { nCombatType = 109, nCombatResult = 1, AttackerAccountID = 9, szObjName = "Ann" }));
	}
}
