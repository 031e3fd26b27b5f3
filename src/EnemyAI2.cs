/*
 * Drives one enemy: Start aims the three GamePlayManager arrows at it, and while alive each frame
 * it faces and chases a detected player through its NavMeshAgent, switching the animator's isClose
 * flag and the muzzle fire inside stopDistance. Hits from triggers, collisions and particles call
 * Damage with fixed amounts, and the first time health reaches zero, die counts the kill and
 * destroys the object after five seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyAI2 : MonoBehaviour {

	public GamePlayManager gpm;
	public GameObject player;
	public MuzzleFire muzzleFire;
	public float distance;
	public bool playerDetected;
	public bool isDead;
	public AudioSource deathSound;
	public int currentHealth = 100;
    public float stopDistance = 2f;
	public bool oneTimeCheck;
	public bool isSinking;
	public Slider healthBar;

	void Start(){
		gpm = FindObjectOfType<GamePlayManager>();

		// Start needs gpm.arrow to hold at least three entries with MyLookAt, and the last enemy
		// to start takes all three arrows.
		gpm.arrow[0].GetComponent<MyLookAt>().target = this.gameObject.transform;
		gpm.arrow[1].GetComponent<MyLookAt>().target = this.gameObject.transform;
		gpm.arrow[2].GetComponent<MyLookAt>().target = this.gameObject.transform;
	}

	void Update () {
		
		if(!isDead){
		distance = Vector3.Distance(transform.position,gpm.player.transform.position);
        if(playerDetected)
			{
				transform.LookAt(gpm.player.transform);
				gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().destination = gpm.player.transform.position;
				
				// Example: with stopDistance 2, a player 1.5 units away sets isClose and shows
				// fire, while at 2.5 both turn off.
				if(distance <= stopDistance)
				{
					changeAnimatorBool("isClose",true);
					muzzleFire.shouldShow = true;
				}
				else
				{
					changeAnimatorBool("isClose",false);
					muzzleFire.shouldShow = false;
				}	
			}	
		}
		else
		{
			muzzleFire.shouldShow = false;
			gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().Stop();
		}

		if(isSinking)
		{
		// Sinking runs whether or not isDead is set, moving down 2.5 units per second.
		transform.Translate(-Vector3.up * 2.5f * Time.deltaTime);
		}

	}

	public void OnTriggerEnter (Collider other){
		if(other.gameObject.tag == "Player"){
			playerDetected = true;
			changeAnimatorBool("playerDetected",true);
		}
		// Punches count only while the shared isAttacking flag is set.
		if(other.gameObject.tag == "punch" && GameConstants.isAttacking)
		{
			Damage(20);
			playerDetected = true;
			changeAnimatorBool("playerDetected",true);
		}

		if(other.gameObject.name == "hitBox")
		{
			Damage(15);
			playerDetected = true;
			changeAnimatorBool("playerDetected",true);
		}
	}

	public void OnCollisionEnter(Collision other)
	{
			if(other.gameObject.tag == "shield")
		{
			Damage(34);
			playerDetected = true;
			changeAnimatorBool("playerDetected",true);
		}
	}

	void  OnParticleCollision (GameObject other){
		if(other.gameObject.tag == "Fire"){
			Damage(2);
		}
	}

	public void changeAnimatorBool (string boolName,bool state){
		this.gameObject.GetComponent<Animator>().SetBool(boolName,state);
	}

	public void Damage (int damageAmount)
	{
		currentHealth -= damageAmount;

		healthBar.value -= damageAmount;

		// oneTimeCheck keeps die from running again on hits during the destroy delay, so from 100
		// three shield hits leave -2 and count one kill.
		if(currentHealth <= 0 && !oneTimeCheck)
		{
			muzzleFire.shouldShow = false;
			die();
			oneTimeCheck = true;
		}
	}

	public void die ()
	{
		changeAnimatorBool("isDead", true);
		// Level completion in GamePlayManager compares this shared counter against each level's totals.
		GameConstants.enemyDeadCount++;
		isDead = true;
		deathSound.Play();
		Destroy(this.gameObject,5);
	}
}
