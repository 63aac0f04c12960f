using UnityEngine;

namespace TinyWar
{
	/// <summary>
	/// A cell of the battlefield. Two positions are equal when their cells are, so a position can key a
	/// dictionary (see PositionEqual).
	/// </summary>
	public class Position
	{
		public int X;
		public int Y;

		public static bool operator ==(Position a, Position b)
		{
			if (ReferenceEquals(a, b)) return true;
			if ((object)a == null || (object)b == null) return false;
			return a.X == b.X && a.Y == b.Y;
		}

		public static bool operator !=(Position a, Position b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj as Position;
		}

		public override int GetHashCode()
		{
			return X * 397 ^ Y;
		}
	}
}
