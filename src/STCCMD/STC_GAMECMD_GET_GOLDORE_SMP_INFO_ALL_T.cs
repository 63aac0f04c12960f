#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_GOLDORE_SMP_INFO_ALL_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR,
			RST_TOO_MANY = -220,
			/// <summary>
			/// Equals -219, one above RST_TOO_MANY.
			/// </summary>
			RST_NEGTIVE_0_NUM
		}

		public int nRst1;

		public int nNum2;
	}
}
