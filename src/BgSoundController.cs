/*
 * Keeps a single BgSoundController across scene loads; a later duplicate destroys its own
 * GameObject.
 */
using UnityEngine;

public class BgSoundController : MonoBehaviour {
	static BgSoundController instance = null;
	public static BgSoundController Instance{
		get{return instance;}
	}

	void Awake(){
		if(instance != null && instance != this){
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
