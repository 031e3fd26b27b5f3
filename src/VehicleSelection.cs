/*
 * Lets the player page between two cars, numbered 1 and 2. The choice stays in currentCar until
 * toLevelSelection writes it to GameConstants.activeCar, and Update shows the matching model and
 * name every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour
{
    public AudioSource btnSound;
    public GameObject smallCar;
    public GameObject largeCar;

    public Text carName;

    private int currentCar;
    // Start is called before the first frame update
    void Start()
    {
        currentCar = GameConstants.activeCar;


        TsAdsManager.ShowAdmobInterstitial();
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log("currentCar: " + currentCar);
        // A currentCar other than 1 or 2, such as 0, leaves the models and name unchanged until
        // nextCar or prevCar is used.
        if (currentCar == 1)
        {
            largeCar.SetActive(true);
            smallCar.SetActive(false);

            carName.text = "Luxury Saloon";

        }
        else if (currentCar == 2)
        {
            largeCar.SetActive(false);
            smallCar.SetActive(true);
            carName.text = "HunchBack Coupe";
        }
    }


    public void toLevelSelection()
    {
        GameConstants.activeCar = currentCar;
        btnSound.Play();
        Application.LoadLevel("LevelSelection");
    }

    public void toMainMenu()
    {
        btnSound.Play();

        TsAdsManager.InitializeAdmobInterstitial();
        Application.LoadLevel("MainMenu");
    }


    public void nextCar()
    {
        currentCar += 1;
        // Wraps from 2 to 1. From 0, the first press gives 1.
        if(currentCar > 2)
        {
            currentCar = 1;
        }
    }

    public void prevCar()
    {
        currentCar -= 1;

        // Wraps from 1 back to 2.
        if (currentCar == 0)
        {
            currentCar = 2;
        }
    }
}
