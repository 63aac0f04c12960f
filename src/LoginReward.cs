/// <summary>
/// One item of a day's login reward (ContinuesLoginReward.ItemStr); ExcelId 0 is an empty slot.
/// </summary>
public struct LoginReward
{
	public uint ExcelId;
	public uint Num;
}
