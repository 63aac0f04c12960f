/*
 * Checks how DataConvert lays structs out as bytes. A chat struct that mixes fixed-size texts with
 * counted arrays must round-trip through StructToByte and ByteToStruct. A building-list header
 * followed by its records must read back by reading the header, then the records at the header's
 * size.
 */
using System;
using GAMECMD;
using Xunit;

public class DataConvertTests
{
	[Fact]
	public void CountedArraysAndFixedTextRoundTrip()
	{
		STC_GAMECMD_CHAT_WORLD_T chat = new STC_GAMECMD_CHAT_WORLD_T();
		chat.nChatID1 = 7;
		chat.szFrom3 = DataConvert.StrToBytes("Ann");
		chat.szFromGuildName5 = DataConvert.StrToBytes("Fleet");
		chat.nAccountID6 = 0x1122334455667788UL;
		chat.nTextLen9 = 5;
		chat.szText10 = DataConvert.StrToBytes("hello");
		chat.nExtDataLen11 = 0;

		// The fixed texts take their full 32 bytes each, and the counted texts take only as many
		// bytes as their count.
		byte[] bytes = DataConvert.StructToByte(chat);
		// 4 + 32 + 32 + 8 + 4 + 4 + 4 + 5 + 4: fixed texts padded to their length, counted ones as long as their count.
		Assert.Equal(97, bytes.Length);
		// The size from GetSizeofSimpleStructure leaves out counted data: 97 − 5 text bytes = 92.
		Assert.Equal(92, U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_CHAT_WORLD_T>());
		// Byte 68 is the first byte of the account ID, and it holds 0x88, the lowest byte, so
		// numbers are written little-endian.
		Assert.Equal(0x88, bytes[4 + 32 + 32]);

		STC_GAMECMD_CHAT_WORLD_T back = DataConvert.ByteToStruct<STC_GAMECMD_CHAT_WORLD_T>(bytes);
		Assert.Equal(7u, back.nChatID1);
		Assert.Equal("Ann", DataConvert.BytesToStr(back.szFrom3));
		// Text read back keeps its 32-byte padding, and BytesToStr stops before the padding.
		Assert.Equal(32, back.szFrom3.Length);
		Assert.Equal("Fleet", DataConvert.BytesToStr(back.szFromGuildName5));
		Assert.Equal(chat.nAccountID6, back.nAccountID6);
		Assert.Equal("hello", DataConvert.BytesToStr(back.szText10));
		// A count of 0 reads back as an empty array, not null.
		Assert.Empty(back.szExtData12);
	}

	[Fact]
	public void HeaderThenRecordsIsReadBack()
	{
		STC_GAMECMD_GET_BUILDING_LIST_T head = new STC_GAMECMD_GET_BUILDING_LIST_T { nRst1 = 0, nNum2 = 2 };
		STCCMD.BuildingUnit[] units = {
			new STCCMD.BuildingUnit { nAutoID1 = 1, nExcelID2 = 1, nLevel3 = 3 },
			new STCCMD.BuildingUnit { nAutoID1 = 9, nExcelID2 = 4, nLevel3 = 2 },
		};
		byte[] head_bytes = DataConvert.StructToByte(head);
		byte[] unit_bytes = DataConvert.StructArrayToByte(units);
		byte[] buf = new byte[head_bytes.Length + unit_bytes.Length];
		head_bytes.CopyTo(buf, 0);
		unit_bytes.CopyTo(buf, head_bytes.Length);

		// As a reply handler reads it: the header, then N records after the header's fixed size.
		STC_GAMECMD_GET_BUILDING_LIST_T got = DataConvert.ByteToStruct<STC_GAMECMD_GET_BUILDING_LIST_T>(buf);
		int sz = U3dCmn.GetSizeofSimpleStructure<STC_GAMECMD_GET_BUILDING_LIST_T>();
		Assert.Equal(8, sz);
		// nNum2 from the header gives the record count, and sz (8) is where the first record
		// starts.
		STCCMD.BuildingUnit[] read = DataConvert.ByteToStructArrayByOffset<STCCMD.BuildingUnit>(buf, got.nNum2, sz);
		Assert.Equal(2, read.Length);
		Assert.Equal(9u, read[1].nAutoID1);
		Assert.Equal(2u, read[1].nLevel3);
	}
}
