/*
 * Holds two warriors: Attacked takes the first constructor argument, and BeAttacked takes the
 * second.
 */
using UnityEngine;

namespace TinyWar
{
	public class AttackEventArgs
	{
		public Warrior Attacked{get;set;}
		public Warrior BeAttacked{get;set;}

		public AttackEventArgs(Warrior attacked,Warrior beAttacked)
		{
			this.Attacked = attacked;
			this.BeAttacked = beAttacked;
		}

	}
}
