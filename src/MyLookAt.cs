using UnityEngine;

/// <summary>
/// Turns to face target every frame, so a new target takes effect at once.
/// </summary>
public class MyLookAt : MonoBehaviour
{

    public Transform target;

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target);
    }
}
