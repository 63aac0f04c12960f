/*
 * Tests shared helpers: time, number and page-count formatting at their boundaries; windows
 * stacking in depth and sending messages by object path; and the MD5 hex output.
 */
using UnityEngine;
using Xunit;

public class SharedHelpersTests
{
	[Fact]
	public void TextRulesOnTheirEdges()
	{
		// A negative second count clamps to zero, and 3601 seconds splits into 1 hour, 0 minutes
		// and 1 second.
		Assert.Equal("00:00:00", U3dCmn.GetTimeStrFromSec(-5));
		Assert.Equal("01:00:01", U3dCmn.GetTimeStrFromSec(3601));
		Assert.Equal("99999", U3dCmn.GetNumStr(99999L));
		// 99999 still prints in full; 100000 is the first value shown with a K suffix, and
		// 100000000 with M.
		Assert.Equal("100K", U3dCmn.GetNumStr(100000L));
		Assert.Equal("100M", U3dCmn.GetNumStr(100000000L));
		// Page counts round up with a floor of one: zero items still give one page, 10 items fill
		// exactly one page of 10, and 11 spill onto a second.
		Assert.Equal(1, U3dCmn.GetPageNum(0, 10));
		Assert.Equal(1, U3dCmn.GetPageNum(10, 10));
		Assert.Equal(2, U3dCmn.GetPageNum(11, 10));
	}

	[Fact]
	public void WindowsGetTheirDepthBackAndHearMessagesByPath()
	{
		EngineLoop.Reset();
		float before = CommonData.GetMaxDepth();
		GameObject quest = QuestWin.OpenWindow();
		GameObject info = CharInfoWin.OpenWindow();
		// The later window must sit at a smaller z than the earlier one.
		Assert.True(info.transform.localPosition.z < quest.transform.localPosition.z);

		U3dCmn.SendMessage("Quest/QuestWin", "DismissPanel");
		// A path that finds no object must be ignored without throwing, which the empty exception
		// list checks.
		U3dCmn.SendMessage("Quest/NoSuchWin", "DismissPanel");
		U3dCmn.SendMessage("CharInfo/CharInfoWin", "DismissPanel");
		// One engine step lets the dismissed windows be removed before the lookups and the depth
		// check.
		EngineLoop.Step(0.03f);
		Assert.Null(GameObject.Find("Quest/QuestWin"));
		Assert.Equal(before, CommonData.GetMaxDepth());
		Assert.Empty(EngineLoop.Exceptions);
	}

	[Fact]
	public void Md5IsTheRealDigestInHex()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", new MD5().CalcMD5String(DataConvert.StrToBytes("abc")));
	}
}
