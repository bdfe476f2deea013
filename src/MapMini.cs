/*
 * Toggles its own game object's visibility from showMiniMap's flag.
 */
using UnityEngine;

public class MapMini : MonoBehaviour {
	public void showMiniMap(bool map)
	{
		gameObject.SetActive(map);
	}
	
}
