using UnityEngine;

/// <summary>
/// Pulls the right hand toward IKTarget every IK pass. IKWeight runs 0 to 1, where 1 places the
/// hand exactly on the target.
/// </summary>
public class IKHandling : MonoBehaviour {
	
	private Animator anim;
	public Transform IKTarget;
	public float IKWeight = 1f;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}

	/// <summary>
	/// Called only when the Animator layer has IK Pass enabled.
	/// </summary>
	void OnAnimatorIK() {
		
		anim.SetIKPositionWeight(AvatarIKGoal.RightHand, IKWeight);

		anim.SetIKPosition(AvatarIKGoal.RightHand, IKTarget.position);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
