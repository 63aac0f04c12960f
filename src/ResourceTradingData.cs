/// <summary>
/// One caravan trade as MarketManager joins its two sides: From is always this player, To the other
/// side. The end times are absolute (DataConvert.DateTimeToInt), the total times durations.
/// </summary>
public class ResourceTradingData
{
	public ulong TransactionID;

	public ulong FromEventID;
	public ulong FromAccountID;
	public uint FromMarchType;
	public uint FromHeadID;
	public uint FromResType;
	public uint FromResNum;
	public uint FromToolNum;
	public int FromEndTime;
	public uint FromTotalTime;

	public ulong ToEventID;
	public ulong ToAccountID;
	public uint ToMarchType;
	public uint ToHeadID;
	public uint ToResType;
	public uint ToResNum;
	public uint ToToolNum;
	public int ToEndTime;
	public uint ToTotalTime;
}
