/*
 * Drives the player's power attack and the cooldown bar that re-enables the special button.
 * Pressing A while an enemy is in the trigger spawns superPower at the enemy and plays the hadu
 * animation through togglePower. For characters 2 and 3 it also disables their button and sets
 * GameConstants.isRocket. Update then fills gpm.loadingBarForBtn at the speedFactor rate until it
 * reaches 1, re-enables the button and clears isRocket. hidePower, invoked 0.7 s after a power
 * starts, ends the animation and clears oneTimeCheck.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class Player : MonoBehaviour
{

    public GamePlayManager gpm;

    public GameObject rayOrigin;
    public float rayHeightFactor = 5;

    public GameObject superPower;

    /// <summary>
    /// Blocks another power while one is playing. It is set on use and cleared only in hidePower.
    /// </summary>
    private bool oneTimeCheck;

    /// <summary>
    /// Stops the fill once the bar is full. It is cleared again each time a power starts the
    /// cooldown.
    /// </summary>
    private bool radialBarCheck;

    /// <summary>
    /// Fill per second of the cooldown bar, so a full bar takes 1 / speedFactor seconds: 0.1 gives
    /// 10 s.
    /// </summary>
    private float speedFactor = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        switch (GameConstants.activeCharacter)
        {
            // Character 1 fills in 5 s, character 2 in about 66.7 s (1 / 0.015) and character 3 in
            // 100 s. Any other value keeps 0.1.
            case 1:
                speedFactor = 0.2f;
                break;
            case 2:
                speedFactor = 0.015f;
                break;
            case 3:
                speedFactor = 0.01f;
                break;
            default:
                break;
        }
    }


    public void restoreRocket()
    {
        GameConstants.isRocket = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameConstants.isRocket)
        {
            
                if (!radialBarCheck)
                {
                    gpm.loadingBarForBtn.gameObject.GetComponent<Image>().fillAmount += (Time.deltaTime * speedFactor);
                }


           
            
            // The fill can pass 1 within a frame, so the test uses >= rather than equality.
            if (gpm.loadingBarForBtn.gameObject.GetComponent<Image>().fillAmount >= 1f)
            {
                radialBarCheck = true;

                if (GameConstants.activeCharacter == 2)
                {
                    gpm.fireFromAboveBtn.GetComponent<Button>().interactable = true;
                }
                else if (GameConstants.activeCharacter == 3)
                {
                    gpm.meteoritesBtn.GetComponent<Button>().interactable = true;
                }
                gpm.loadingBarForBtn.SetActive(false);
                // Clearing isRocket stops Update from touching the bar until the next power use,
                // and the fill is reset to 0 for that use.
                restoreRocket();
                gpm.loadingBarForBtn.gameObject.GetComponent<Image>().fillAmount = 0;



            }
        }
    }


    public void RayFindGameObjectWithTag()
    {
        RaycastHit hitInfo;
        // Casts 100 units from rayOrigin along the player's forward direction.
        if (Physics.Raycast(rayOrigin.transform.position, gpm.player.gameObject.transform.forward, out hitInfo, 100))
        {
           
            if (hitInfo.transform.gameObject.tag == "Enemy")
            {
                Instantiate(superPower, hitInfo.transform.gameObject.transform.position, hitInfo.transform.gameObject.transform.rotation);

            }
            else if (hitInfo.transform.gameObject.tag == "Enemy2")
            {
                Instantiate(superPower, hitInfo.transform.gameObject.transform.position, hitInfo.transform.gameObject.transform.rotation);
            }

            // Runs for any hit within range, so the animation plays even when the hit object has
            // neither enemy tag.
            togglePower(true);

            Debug.DrawRay(rayOrigin.transform.position, gpm.player.transform.forward * 100, Color.green);

        }

    }

   

    public void OnTriggerStay(Collider other)
    {
        // Acts only on the press of button A while a collider stays in the trigger. oneTimeCheck
        // then limits it to one power per 0.7 s lock.
        if (CrossPlatformInputManager.GetButtonDown("A"))
        {
            if (!oneTimeCheck)
            {
                if (other.gameObject.tag == "Enemy")
                {

                    // Only characters 2 and 3 start a cooldown. Other characters can use the power
                    // again as soon as hidePower runs.
                    if (GameConstants.activeCharacter == 2)
                    {
                        gpm.fireFromAboveBtn.GetComponent<Button>().interactable = false;
                        gpm.loadingBarForBtn.SetActive(true);
                        GameConstants.isRocket = true;
                        radialBarCheck = false;
                    }
                    else if (GameConstants.activeCharacter == 3)
                    {
                        gpm.meteoritesBtn.GetComponent<Button>().interactable = false;
                        gpm.loadingBarForBtn.SetActive(true);
                        GameConstants.isRocket = true;
                        radialBarCheck = false;
                    }

                    Instantiate(superPower, other.transform.position, other.transform.rotation);

                    togglePower(true);
                    oneTimeCheck = true;
                }else if (other.transform.gameObject.tag == "Enemy2")
                {
                    if (GameConstants.activeCharacter == 2)
                    {
                        gpm.fireFromAboveBtn.GetComponent<Button>().interactable = false;
                        gpm.loadingBarForBtn.SetActive(true);
                        GameConstants.isRocket = true;
                        radialBarCheck = false;
                    }
                    else if (GameConstants.activeCharacter == 3)
                    {
                        gpm.meteoritesBtn.GetComponent<Button>().interactable = false;
                        gpm.loadingBarForBtn.SetActive(true);
                        GameConstants.isRocket = true;
                        radialBarCheck = false;
                    }

                    Instantiate(superPower, other.transform.position, other.transform.rotation);

                    togglePower(true);
                    oneTimeCheck = true;
                }
                else if (other.transform.gameObject.tag == "Enemy3")
                {
                    if (GameConstants.activeCharacter == 2)
                    {
                        gpm.fireFromAboveBtn.GetComponent<Button>().interactable = false;
                        gpm.loadingBarForBtn.SetActive(true);
                        GameConstants.isRocket = true;
                        radialBarCheck = false;
                    }
                    else if (GameConstants.activeCharacter == 3)
                    {
                        gpm.meteoritesBtn.GetComponent<Button>().interactable = false;
                        gpm.loadingBarForBtn.SetActive(true);
                        GameConstants.isRocket = true;
                        radialBarCheck = false;
                    }

                    Instantiate(superPower, other.transform.position, other.transform.rotation);

                    togglePower(true);
                    oneTimeCheck = true;
                }
            }
            

        }           
    }


    public void togglePower(bool val)
    {
        // A call with true while isHadu is already set falls to the else branch and stops the
        // animation instead.
        if (val && !GameConstants.isHadu)
        {
            gpm.player.GetComponent<Animator>().SetBool("hadu", true);
            // 0.7 s is how long both the attack animation and the oneTimeCheck lock last.
            Invoke("hidePower", 0.7f);
            GameConstants.isHadu = true;
        }
        else
        {
            gpm.player.GetComponent<Animator>().SetBool("hadu", false);
            GameConstants.isHadu = false;
        }
    }

    /// <summary>
    /// hidePower is the only path that clears oneTimeCheck, so it releases the lock set in
    /// OnTriggerStay.
    /// </summary>
    public void hidePower()
    {
        togglePower(false);
        oneTimeCheck = false;
    }
}
