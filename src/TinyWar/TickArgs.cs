/*
 * An argument class with no members, so it carries no data.
 */
using UnityEngine;

namespace TinyWar
{
	public class TickArgs
	{

	}
}
