/// <summary>
/// A building timer of GET_BUILDING_TE_LIST. The server sends the time left in nLeftTime2;
/// BuildingManager keeps the absolute end time there once it has it. nType7 is the building state.
/// </summary>
public struct BuildingTEUnit
{
	public ulong nEventID1;
	public uint nLeftTime2;
	public uint nTotalTime3;
	public uint nAutoID4;
	public uint nExcelID5;
	public uint nLevel6;
	public uint nType7;
}
