/*
 * Holds a result code and a byte array; nLen2 is a const, not a stored field.
 */
#pragma warning disable 169
#pragma warning disable 649

namespace STCCMD
{
	internal struct STC_GAMECMD_GET_PAY_SERIAL_T
	{
		public enum enum_rst
		{
			RST_OK,
			RST_DB_ERR = -200,
			RST_SQL_ERR
		}

		public int nRst1;

		public const int nLen2 = 36;

		public byte[] szPaySerial3;
	}
}
