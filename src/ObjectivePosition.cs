/*
 * Reacts to collisions and triggers according to this object's own tag. Vehicle-tagged objects
 * count hits; on the hit after five have been counted, they show the explosion, add to the
 * destroyed-car count and hide themselves five seconds later. The objective tags gorilla, spider,
 * attack and robbery fire once when the player enters: a dialog line, an enemy at each creation
 * point, the next objective from GamePlayManager, then deactivation. A ways-tagged object becomes
 * the arrows' target in level 5 and sets the enemy dead count on contact.
 */
using UnityEngine;

public class ObjectivePosition : MonoBehaviour
{

    public GameObject explosion;
    public GameObject enemy;
    public GameObject[] creationPoint;

    public GamePlayManager gpm;

    /// <summary>
    /// Keeps the objective triggers from running twice for this object; nothing in this class
    /// clears it.
    /// </summary>
    private bool oneTimeCheck;
    /// <summary>
    /// Player hits and, in level 7, vehicle hits add to this same count.
    /// </summary>
    private int hitCount;


    // Start is called before the first frame update
    void Start()
    {
        if (GameConstants.activeLevel == 5 && this.gameObject.tag == "ways")
        {
            // Assumes gpm.arrow holds at least three entries, each with a MyLookAt component.
            gpm.arrow[0].gameObject.GetComponent<MyLookAt>().target = this.gameObject.transform;
            gpm.arrow[1].gameObject.GetComponent<MyLookAt>().target = this.gameObject.transform;
            gpm.arrow[2].gameObject.GetComponent<MyLookAt>().target = this.gameObject.transform;
        }
    }


    void OnParticleTrigger()
    {
    }

    public void OnCollisionEnter(Collision other)
    {


        if (this.gameObject.tag == "Vehicle")
        {
            if (other.gameObject.tag == "Player")
            {
                // The count resets to 0 here, so a vehicle explodes on its sixth hit: hits one to
                // five raise the count from 0 to 5, and the sixth finds 5.
                if (hitCount == 5)
                {
                    explosion.SetActive(true);
                    hitCount = 0;
                    // The delay lets the explosion play before destroyCar deactivates the vehicle.
                    // hitCount is already 0, so hits in that window start a new count.
                    Invoke("destroyCar", 5.0f);
                    GameConstants.carDestructionCount += 1;
                   
                }
                else
                {
                    hitCount = hitCount + 1;
                }

                
            }

            // This check is separate from the player check, so in level 7 a vehicle also takes
            // damage from other vehicles.
            if (GameConstants.activeLevel == 7)
            {
                if (other.gameObject.tag == "Vehicle")
                {

                    if (hitCount == 5)
                    {
                        explosion.SetActive(true);
                        hitCount = 0;
                        Invoke("destroyCar", 5.0f);
                        GameConstants.carDestructionCount += 1;
                        
                        return;
                    }
                    else
                    {
                        hitCount = hitCount + 1;
                    }
                }


            }
        }
    }


    public void destroyCar()
    {
        this.gameObject.SetActive(false);
    }
  

    public void OnTriggerEnter(Collider other)
    {

        if (this.gameObject.tag == "ways")
        {
            if (other.gameObject.tag == "Vehicle" || other.gameObject.tag == "Player")
            {
                // Assigns a fixed 2 rather than adding, so repeated contacts leave the same value.
                GameConstants.enemyDeadCount = 2;
            }

        }
        else if (this.gameObject.tag == "gorilla")
        {
            if (other.gameObject.tag == "Player")
            {
                if (!oneTimeCheck)
                {
                    gpm.dialogScript.showDialog("阻止愤怒的大猩猩机器人摧毁城市!");

                    for (int i = 0; i < creationPoint.Length; i++)
                    {
                        Instantiate(enemy, creationPoint[i].gameObject.transform.position, creationPoint[i].gameObject.transform.rotation);
                    }

                    gpm.loadNextObjective();

                    // Deactivating the object and setting oneTimeCheck each keep this objective
                    // from running again.
                    this.gameObject.SetActive(false);

                    oneTimeCheck = true;
                }


            }


        }
        else if (this.gameObject.tag == "spider")
        {
            if (other.gameObject.tag == "Player")
            {

                if (!oneTimeCheck)
                {
                    gpm.dialogScript.showDialog("阻止愤怒的蜘蛛摧毁城市!");

                    for (int i = 0; i < creationPoint.Length; i++)
                    {
                        Instantiate(enemy, creationPoint[i].gameObject.transform.position, creationPoint[i].gameObject.transform.rotation);
                    }

                    gpm.loadNextObjective();
                    this.gameObject.SetActive(false);
                    oneTimeCheck = true;
                }


            }
        }
        else if (this.gameObject.tag == "attack")
        {
            if (other.gameObject.tag == "Player")
            {
                if (!oneTimeCheck)
                {

                    gpm.dialogScript.showDialog("阻止恐怖分子摧毁城市!");

                    for (int i = 0; i < creationPoint.Length; i++)
                    {
                        Instantiate(enemy, creationPoint[i].gameObject.transform.position, creationPoint[i].gameObject.transform.rotation);
                    }

                    gpm.loadNextObjective();
                    this.gameObject.SetActive(false);
                    oneTimeCheck = true;
                }


            }
        }
        else if (this.gameObject.tag == "robbery")
        {
            if (other.gameObject.tag == "Player")
            {
               
                if (!oneTimeCheck)
                {
                    gpm.dialogScript.showDialog("阻止帮派成员摧毁城市!");

                    for (int i = 0; i < creationPoint.Length; i++)
                    {
                        Instantiate(enemy, creationPoint[i].gameObject.transform.position, creationPoint[i].gameObject.transform.rotation);
                    }

                    gpm.loadNextObjective();
                    this.gameObject.SetActive(false);
                    oneTimeCheck = true;
                }


            }
        }

    }

    public void OnTriggerExit(Collider other)
    {
    }

   
}
