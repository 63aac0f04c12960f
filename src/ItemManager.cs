/// <summary>
/// The resource kinds as PlayerInfoManager.SubRes takes them.
/// </summary>
public class ItemManager
{
	public enum en_res_type
	{
		gold = (int)MAPGRID_RESTYPE.MAPGRID_RESTYPE_GOLD
	}
}
