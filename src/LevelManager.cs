using UnityEngine;

/// <summary>
/// Holds each level's second enemy group, inactive until GamePlayManager releases it.
/// </summary>
public class LevelManager : MonoBehaviour {

	public GameObject level2Enemy;
	public GameObject level3Enemy;
	public GameObject level8Enemy;
}
