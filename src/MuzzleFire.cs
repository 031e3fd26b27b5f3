using UnityEngine;

/// <summary>
/// The enemy's muzzle flash: its children are shown while shouldShow is set and hidden otherwise.
/// </summary>
public class MuzzleFire : MonoBehaviour {

	public bool shouldShow;

	void Update () {
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild(i).gameObject.SetActive(shouldShow);
	}
}
