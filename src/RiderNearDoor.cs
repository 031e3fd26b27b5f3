/*
 * Uses its own tag to tell a boarding trigger (RideOn) from an alighting trigger (RideOff). Each
 * tests entering colliders for the Client or Client2 tag in turn.
 */
using UnityEngine;

public class RiderNearDoor : MonoBehaviour
{
    public GamePlayManager gpm;

    public LevelManager lm;

    private bool oneTimeCheck;
    private bool ridersCheck;
    // Start is called before the first frame update
    void Start()
    {
        
    }


    public void OnTriggerEnter(Collider other)
    {

        if (this.gameObject.tag == "RideOn")
        {
            if (other.gameObject.tag == "Client")
            {


            }
        }
        else if (this.gameObject.tag == "RideOff")
        {
            if (other.gameObject.tag == "Client2")
            {
                

               
            }
        }
            
    }

}
