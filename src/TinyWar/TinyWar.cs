/*
 * Declares the TinyWar namespace's enums, delegate signatures and a serializable stats struct;
 * nothing here runs on its own.
 */
using UnityEngine;
using System;
namespace TinyWar
{
	/// <summary>
	/// Members take 0 to 5 in order, and Unity stores enums as ints, so reordering them changes
	/// what saved TestData.type values mean.
	/// </summary>
	public enum WarriorType
	{
		Archers,
		Cavalrys,
		Catapults,
		Lancers,
		Swordsmen,
		LeaderSwordsmen
	}
	
	public enum TagType
	{
		Left,
		Right
	}
	
	public enum Action
	{
		Attack,
		Move,
		Die
	}
	
	public enum MoveAction
	{
		Forward,
		Backward,
		Up,
		Down,
		Stand
	}
	
	public enum Direction
	{
		Left,
		Right
	}
	
	public enum CounterType
	{
		Counter,
		BeCounter
	}
	
	public enum TickAction
	{
		Vitality,
		Position
	}
	
	public enum AttackStyle
	{
		Arrow,
		Rock
	}
	
	public delegate void OnMoveDelegate(MoveEventArgs args);
	public delegate void OnStandByDelegate();
	public delegate void OnAttackBeginDelegate(AttackEventArgs args);
	public delegate void OnHPChangedDelegate(float hp);
	public delegate void OnDieDelegate();
	public delegate void OnFaceChangedDelegate(Direction args);
	public delegate void MsgGetHandler(string str);
	
	/// <summary>
	/// [Serializable] lets Unity save TestData's public fields and show them in the inspector when
	/// the struct is used as a field.
	/// </summary>
	[Serializable]
	public struct TestData
	{
		public float hp;
		public float atk;
		public int atkDist;
		public float def;
		public float force;
		public WarriorType type;
	}
}
