/*
 * Equality comparer for Position that uses its == operator and its own GetHashCode, so hashed
 * collections can use it as a key comparer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TinyWar
{
	public class PositionEqual : IEqualityComparer<Position>
	{
			bool IEqualityComparer<Position>.Equals(Position x, Position y)
			{
					return x == y;
			}
	
			int IEqualityComparer<Position>.GetHashCode(Position obj)
			{
					return obj.GetHashCode();
			}
	}
}
