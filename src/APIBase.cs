using UnityEngine;

/// <summary>
/// Base of the store-platform components (API91, APIApple); they add nothing of their own.
/// </summary>
public class APIBase : MonoBehaviour
{
}
