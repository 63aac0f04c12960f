using UnityEngine;

/// <summary>
/// A troop object of the city defense view and its original local position.
/// </summary>
public class DefenseObjUnit
{
    public float PosX;
    public float PosY;
    public GameObject TroopObj;
}
