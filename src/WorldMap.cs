/*
 * Registers this object in SceneManager as the world map root when it starts.
 */
using UnityEngine;

public class WorldMap : MonoBehaviour
{
	private void Start()
	{
		SceneManager.world_map_obj = base.gameObject;
	}

	private void Update()
	{
	}
}
