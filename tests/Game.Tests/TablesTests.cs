/*
 * Checks that the game tables, once loaded, answer callers' lookups: maps keyed by uint and by
 * string, a blank row for an unknown item ID, and a tip string that takes format arguments.
 */
using UnityEngine;
using Xunit;

public class TablesTests
{
	[Fact]
	public void TablesLoadIntoTheMapsTheCallersUnbox()
	{
		// uint-keyed (CastleInfo_Map[(uint)level]) and string-keyed ("ExcelID_Level", Config_Map["APPID"]).
		CastleInfo castle = (CastleInfo)CommonMB.CastleInfo_Map[(uint)2];
		Assert.Equal(10000u, (uint)castle.IronCap);
		Assert.NotNull(CommonMB.CityResInfo_Map["100_2"]);
		Assert.IsType<string>(CommonMB.Config_Map["APPID"]);
	}

	[Fact]
	public void LookupOfAnAbsentKeyGivesABlankRow()
	{
		Assert.Equal("Ore Boost (1 day)", U3dCmn.GetItemInfo(1020).Name);
		ItemInfo none = U3dCmn.GetItemInfo(999999);
		// An unknown ID gives a non-null row whose ExcelID is 0, not a null or an exception.
		Assert.NotNull(none);
		Assert.Equal(0u, (uint)none.ExcelID);
	}

	[Fact]
	public void FormattedTipTakesItsCallersArguments()
	{
		// ArmyInfoWin.cs:109 fills tip 98 with two values.
		Assert.Equal("Marches: 1/2", string.Format(U3dCmn.GetWarnErrTipFromMB(98), 1, 2));
	}
}
