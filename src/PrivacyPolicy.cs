/*
 * Shows and hides the privacy panel and records acceptance in PlayerPrefs under
 * GameConstants.privacy. Declining only hides the panel and stores nothing.
 */
using UnityEngine;

public class PrivacyPolicy : MonoBehaviour
{
    public GameObject privacyPanel;

    public string privacyLink;
    // Start is called before the first frame update
    void Start()
    {
        privacyPanel.SetActive(false);
    }

    public void togglePrivacyPanel(bool val)
    {
        if (val)
        {
            privacyPanel.SetActive(true);
        }
        else
        {
            privacyPanel.SetActive(false);
        }
    }


    public void acceptPolicy()
    {
        privacyPanel.SetActive(false);
        PlayerPrefs.SetInt(GameConstants.privacy, 1);
        // Save writes the preference to disk at once rather than waiting for the application to
        // quit.
        PlayerPrefs.Save();
    }


    public void declinePolicy()
    {
        privacyPanel.SetActive(false);

    }

    public void visitWebsite()
    {
        Application.OpenURL(privacyLink);
    }
}
