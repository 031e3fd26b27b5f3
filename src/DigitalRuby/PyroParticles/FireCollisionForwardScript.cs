/*
 * Forwards each collision of this fire object to a handler, then applies damage by target tag,
 * with the amount set by the active character. Enemy2 and Enemy3 targets get Damage calls on their
 * AI components. Enemy targets lose health directly and get an animator flag, which resumePlay
 * clears half a second later through the stored reference. Vehicle hits are counted, and every
 * third one triggers an explosion.
 */
using UnityEngine;
namespace DigitalRuby.PyroParticles
{
    public class FireCollisionForwardScript : MonoBehaviour
    {
        public ICollisionHandler CollisionHandler;
		GameObject other;
		/// <summary>
		/// Counts Vehicle hits on this instance, shared across all vehicles it hits rather than
		/// kept per vehicle.
		/// </summary>
		int hitCount=0;

		public void OnCollisionEnter(Collision col)
		{		
			// Runs first, for every collision whatever its tag.
			CollisionHandler.HandleCollision(gameObject, col);
			if(col.gameObject.tag=="Enemy2")
			{
				// Character 1 deals 34, character 2 deals 50 and character 3 deals 15; any other
				// value deals nothing.
				if (GameConstants.activeCharacter == 1) 
				{
					col.gameObject.GetComponent<EnemyAI> ().Damage (34);
				} 
				else if (GameConstants.activeCharacter == 2) {
					col.gameObject.GetComponent<EnemyAI> ().Damage (50);
				} 
				else if (GameConstants.activeCharacter == 3) 
				{
					col.gameObject.GetComponent<EnemyAI> ().Damage (15);
				}
			}

            if (col.gameObject.tag == "Enemy3")
            {
                if (GameConstants.activeCharacter == 1)
                {
                    col.gameObject.GetComponent<EnemyAI2>().Damage(34);
                }
                else if (GameConstants.activeCharacter == 2)
                {
                    col.gameObject.GetComponent<EnemyAI2>().Damage(50);
                }
                else if (GameConstants.activeCharacter == 3)
                {
                    col.gameObject.GetComponent<EnemyAI2>().Damage(15);
                }
            }

            if (col.gameObject.tag=="Vehicle") 
			{
				// On the first three hits hitCount reads 0, 1, then 2; the third hit explodes,
				// resets the count to 0 and schedules destroyCar after 5 seconds.
				if (hitCount == 2) {
					col.gameObject.GetComponent<ObjectivePosition> ().explosion.SetActive (true);
					hitCount = 0;
					col.gameObject.GetComponent<ObjectivePosition> ().Invoke ("destroyCar",5f);
					GameConstants.carDestructionCount++;
				} 
				else 
				{
						hitCount++;
				}
			}
			
				
			if(col.gameObject.tag=="Enemy")
			{				
				// Stored so that resumePlay can clear the flag; another Enemy hit within 0.5 s
				// replaces it.
				other = col.gameObject;
				if (GameConstants.activeCharacter == 1) {
					col.gameObject.GetComponent<Invector.v_AIController> ().currentHealth = col.gameObject.GetComponent<Invector.v_AIController> ().currentHealth - 34f;
				}
				else if (GameConstants.activeCharacter == 2) {
					col.gameObject.GetComponent<Invector.v_AIController> ().currentHealth = col.gameObject.GetComponent<Invector.v_AIController> ().currentHealth - 50f;
				}
				else if (GameConstants.activeCharacter == 3) {
					col.gameObject.GetComponent<Invector.v_AIController> ().currentHealth = col.gameObject.GetComponent<Invector.v_AIController> ().currentHealth - 15f;
				}
				col.gameObject.GetComponent<Animator> ().SetBool ("isAttacked",true);
				Invoke ("resumePlay", 0.5f);
			}
		}


		public void resumePlay()
		{
			// Clears the flag on whichever Enemy was stored last.
			other.gameObject.GetComponent<Animator>().SetBool ("isAttacked",false);
		}
	}
}
