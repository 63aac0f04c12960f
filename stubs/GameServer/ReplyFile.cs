// Stand-in for the game server: reads its reply file. The replies are the game's own structs, written
// as text and encoded with the client's own DataConvert.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// Reply file format, one item a line ('#' starts a comment):
	///   include FILE               reads another reply file (relative to this one) here
	///   on KEY                     the replies to the request KEY follow ("login", or a game command number)
	///   CODE Type f=v f=v [+ Type f=v ...]   one reply packet: for a game CODE a header (nCmd1 6, nGameCmd2
	///                              CODE) then the structs in order; for "login" the struct alone. A value is a
	///                              number, an enum member, a text (quoted if it holds spaces: it goes as UTF-8
	///                              bytes) or "hex:0a0b..", and an array of numbers is "1,2,3".
	/// </summary>
	public static class ReplyFile
	{
		public static void Load(StandInServer server, string path)
		{
			string key = null;
			int n = 0;
			foreach (string raw in File.ReadAllLines(path))
			{
				n++;
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				List<string> tok = Tokens(line);
				if (tok[0] == "include") { Load(server, Path.Combine(Path.GetDirectoryName(Path.GetFullPath(path)), tok[1])); key = null; continue; }
				if (tok[0] == "on") { key = tok[1]; server.On(key); continue; }
				if (key == null) throw new FormatException(path + ":" + n + ": a reply before any 'on' line");
				try { server.Replies[key].Add(Packet(tok)); }
				catch (Exception e) { throw new FormatException(path + ":" + n + ": " + e.Message, e); }
			}
		}

		/// <summary>One reply packet from its tokens: CODE Type f=v ... [+ Type f=v ...].</summary>
		public static byte[] Packet(List<string> tok)
		{
			List<byte> bytes = new List<byte>();
			if (tok[0] != "login")
			{
				bytes.Add(6);
				bytes.AddRange(BitConverter.GetBytes(uint.Parse(tok[0])));
			}
			int i = 1;
			while (i < tok.Count)
			{
				if (tok[i] == "+") { i++; continue; }
				Type t = FindType(tok[i++]);
				object o = Activator.CreateInstance(t);
				for (; i < tok.Count && tok[i] != "+"; i++)
				{
					int eq = tok[i].IndexOf('=');
					FieldInfo f = t.GetField(tok[i].Substring(0, eq), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
					if (f == null) throw new FormatException(t.Name + " has no field " + tok[i].Substring(0, eq));
					f.SetValue(o, Value(f.FieldType, tok[i].Substring(eq + 1)));
				}
				MethodInfo enc = typeof(DataConvert).GetMethod("StructToByte").MakeGenericMethod(t);
				bytes.AddRange((byte[])enc.Invoke(null, new[] { o }));
			}
			return bytes.ToArray();
		}

		static Type FindType(string name)
		{
			Assembly game = typeof(DataConvert).Assembly;
			Type t = game.GetType(name) ?? game.GetTypes().FirstOrDefault(x => x.FullName.Replace('+', '.') == name);
			if (t == null) throw new FormatException("no struct " + name);
			return t;
		}

		static object Value(Type t, string v)
		{
			if (t == typeof(byte[]))
				return v.StartsWith("hex:") ? Convert.FromHexString(v.Substring(4)) : Encoding.UTF8.GetBytes(v);
			if (t.IsArray)
				return ToArray(t.GetElementType(), v.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(x => Value(t.GetElementType(), x)).ToArray());
			if (t.IsEnum) return Enum.Parse(t, v);
			return Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture);
		}

		static Array ToArray(Type et, object[] items)
		{
			Array a = Array.CreateInstance(et, items.Length);
			for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
			return a;
		}

		public static List<string> Tokens(string line)
		{
			List<string> tok = new List<string>();
			StringBuilder cur = new StringBuilder();
			bool quoted = false, any = false;
			foreach (char c in line)
			{
				if (c == '"') { quoted = !quoted; any = true; }
				else if (char.IsWhiteSpace(c) && !quoted) { if (any) tok.Add(cur.ToString()); cur.Clear(); any = false; }
				else { cur.Append(c); any = true; }
			}
			if (any) tok.Add(cur.ToString());
			return tok;
		}
	}
}
