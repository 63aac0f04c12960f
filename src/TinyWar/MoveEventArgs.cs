using UnityEngine;

namespace TinyWar
{
	/// <summary>
	/// Tells an OnMoveDelegate that a warrior moved.
	/// </summary>
	public class MoveEventArgs
	{
	}
}
