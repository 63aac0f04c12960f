using System.Text;

/// <summary>
/// The password digest: the login and the account windows send a password as the MD5 of its bytes,
/// in lowercase hex (32 characters).
/// </summary>
public class MD5
{
	public string CalcMD5String(byte[] data)
	{
		byte[] hash = System.Security.Cryptography.MD5.HashData(data);
		StringBuilder sb = new StringBuilder(hash.Length * 2);
		foreach (byte b in hash)
		{
			sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}
}
