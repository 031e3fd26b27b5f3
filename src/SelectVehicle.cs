using UnityEngine;

public class SelectVehicle : MonoBehaviour
{
    public GameObject largeCar;
    public GameObject smallCar;
    // Start is called before the first frame update
    void Start()
    {
        // activeCar 1 shows the large car. Any other value, including 0, shows the small one.
        if (GameConstants.activeCar == 1)
        {
            largeCar.SetActive(true);
            smallCar.SetActive(false);
        }
        else
        {
            largeCar.SetActive(false);
            smallCar.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
