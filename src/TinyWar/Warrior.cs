using UnityEngine;

namespace TinyWar
{
	/// <summary>
	/// A unit of the TinyWar battlefield (AttackEventArgs names the attacking and the attacked one).
	/// </summary>
	public class Warrior
	{
	}
}
