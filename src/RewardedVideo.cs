/*
 * Keeps one RewardedVideo alive across scene loads through the static instance. The load and
 * failure handlers only write log messages.
 */
using UnityEngine;
using System;

public class RewardedVideo : MonoBehaviour
{
    public static RewardedVideo instance;

   
    private bool oneTimeCheck;

    void Awake()
    {

        // The first object to wake becomes instance. A later copy, for example from a reloaded
        // scene, destroys its own GameObject, so instance keeps pointing at the first.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

       

        DontDestroyOnLoad(gameObject);
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    public void RequestRewardBasedVideo()
    {

       
    }

    public void showAdmobRewardedVideo()
    {
       
    }




    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("OnAdLoaded event received.");

        Debug.Log("OnAdLoaded event received. 2");
    }

    public void HandleRewardBasedVideoRewarded(object sender, object args)
    {
        
    }


    public void HandleRewardBasedVideoFailedToLoad(object sender, object args)
    {
        Debug.Log("Admob RewardedVideo FailedToLoad");
        Debug.Log("Admob RewardedVideo FailedToLoad 2");
    }
}
