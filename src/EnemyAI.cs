/*
 * Drives one enemy that points the three GamePlayManager arrows at itself and, once it detects the
 * player, chases them over the NavMesh. Fire particles and hitBox triggers call Damage, which
 * lowers both currentHealth and the health slider by the same amount. At zero health it plays the
 * death sound, counts the kill, and starts sinking 3 seconds later. Animator bools carry this
 * state to the animations.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyAI : MonoBehaviour {

	public GamePlayManager gpm;

	float distance;
	public float stopDistance;
	public bool playerDetected;
	public bool isDead;

	public bool isSecondEnemy;
	public AudioSource deathSound;

	bool oneTimeCheck;

	Animator anim;
	int fireCount;
	public GameObject[] fire;

	public Slider healthBar;

	public int currentHealth = 3;
	bool isSinking;
	public float sinkSpeed = 2.5f;

	public bool allowHit;

	// Use this for initialization
	void Start () {

		gpm = FindObjectOfType<GamePlayManager> ();
	
		gpm.arrow [0].GetComponent<MyLookAt> ().target = this.gameObject.transform;
		gpm.arrow [1].GetComponent<MyLookAt> ().target = this.gameObject.transform;
		gpm.arrow [2].GetComponent<MyLookAt> ().target = this.gameObject.transform;

		anim = GetComponent<Animator>();

		// Hits from the hitBox are ignored for the first 2 seconds after spawning.
		Invoke("allowEnemyToHit",2);
	}

	public void allowEnemyToHit(){
		allowHit = true;
	}
	void OnAnimatorIK(){

	}
	public void die(){
		deathSound.Play ();
		gameObject.GetComponent<Animator> ().SetBool ("isDead", true);
		GameConstants.enemyDeadCount++;
		Invoke("destroyEnemy",3);
	}
	public void destroyEnemy(){
		isSinking = true;
		// Destroy is delayed 3 seconds so that Update can move the sinking body downward in the
		// meantime.
		Destroy(this.gameObject, 3);
	}
	// Update is called once per frame
	void Update () {

		if (isDead == false) {

			distance = Vector3.Distance (this.gameObject.transform.position, gpm.player.transform.position);

			if (playerDetected == true) {

				this.transform.LookAt (gpm.player.transform);
				gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().destination = gpm.player.transform.position;
				if (distance <= stopDistance) {
					changeAnimatorBool ("isClose", true);

				} else {
					changeAnimatorBool ("isClose", false);
				}
			}
		} else {
			// Once the enemy is dead, the agent is halted every frame so it no longer paths toward
			// the player.
			gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().Stop ();
			gameObject.GetComponent<UnityEngine.AI.NavMeshAgent> ().isStopped = true ;
		}
		if (isSinking) {
			transform.Translate (-Vector3.up * sinkSpeed * Time.deltaTime);
		}
	}

	void OnParticleCollision(GameObject other){
		if (other.gameObject.tag == "Fire") {
			Damage(2);
		}
	}


	public void OnTriggerEnter(Collider other){
		/// When detected by enemy as a Child
		if (other.gameObject.name == "hitBox" &&	 allowHit == true ) {
			// A hitBox hit deals 22 damage, so with the default health of 3 one hit kills.
			Damage (22);
			playerDetected = true;
			changeAnimatorBool ("playerDetected", true);

		}

		/// When detected by enemy as a singular Child
		if (other.gameObject.tag == "Player") {
			playerDetected = true;
			changeAnimatorBool ("playerDetected", true);
		}
	}

	public void changeAnimatorBool(string boolName, bool state){
		gameObject.GetComponent<Animator>().SetBool (boolName, state);
	}
	public void Damage(int damageAmount)
	{
		/// Enemey active when shoot
		playerDetected = true;
		changeAnimatorBool ("playerDetected", true);

		if(GameConstants.isHadu){
		/// Animation to be attakced when Hit with Knife
		changeAnimatorBool ("isAttacked", true);
		// getUp clears isAttacked after 0.7 seconds.
		Invoke ("getUp", .7f);
		}
		currentHealth -= damageAmount;
		healthBar.value = healthBar.value - damageAmount;
		// The isDead check stops die from running twice. For example, health 3 takes 2 from fire
		// and drops to 1, then takes 2 more and drops to -1, and die runs once.
		if (currentHealth <= 0 && 	isDead == false ) {
			die ();
			isDead = true;
		}
	}

	public void getUp(){
		changeAnimatorBool ("isAttacked", false);
	}
}
