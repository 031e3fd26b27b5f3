/*
 * Sweeps this object back and forth about its Y axis and raycasts ahead. A hit on the Player flags
 * detection on the parent EnemyAI.
 */
using UnityEngine;

public class PlayerDetect : MonoBehaviour
{
    private Vector3 pointA;
    private Vector3 pointB;
    public float Angle = 70f;
    public float speed = 2f;
    public float Range = 50f;

    // Start is called before the first frame update
    void Start()
    {
        // With Angle 70, the sweep runs from 70 degrees on one side of the starting rotation to 70
        // on the other.
        pointA = transform.eulerAngles + new Vector3(0, Angle, 0);
        pointB = transform.eulerAngles + new Vector3(0, -Angle, 0);
    }

    // Update is called once per frame
    void Update()
    {
      

        // PingPong moves t from 0 to 1 and back, so speed 2 crosses the sweep in 0.5 s.
        float t = Mathf.PingPong((Time.time * speed), 1);
        transform.eulerAngles = Vector3.Lerp(pointA, pointB, t);

        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.forward, out hit, Range))
        {
            Debug.DrawRay(transform.position, transform.forward * Range, Color.green);
            if (hit.collider.tag == "Player")
            {
                gameObject.GetComponentInParent<EnemyAI>().changeAnimatorBool("playerDetected", true);
                gameObject.GetComponentInParent<EnemyAI>().playerDetected = true;



            }
        }
    }
}
