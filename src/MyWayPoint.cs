/*
 * Moves this object toward the child of path at index num, and once it is within minDistance picks
 * the next index in forward, reverse or random order. Start sets the first index, Update measures
 * the distance each frame and either calls Move or advances num, and go gates both.
 */
using UnityEngine;

public class MyWayPoint : MonoBehaviour
{

    public GameObject[] waypoints;
    public GameObject path;
    public int num;
    public float minDistance;
    public float speed;
    public bool rand;
    public bool reverse;




    public bool go = true;
    // Start is called before the first frame update
    void Start()
    {
        if (reverse)
        {
            // Reverse travel starts from the last child: with five children, num begins at 4.
            num = path.transform.childCount - 1;
        }
        else
        {
            num = 0;
        }
        
    }

    // Update is called once per frame
    void Update()
    {

        float distance = Vector3.Distance(this.gameObject.transform.position, path.transform.GetChild(num).transform.position);

        if (go)
        {
            if (distance > minDistance)
            {
                Move();
            }
            else
            {

                if (!rand)
                {

                    

                    if (reverse)
                    {
                        if (num == 0)
                        {
                            num = path.transform.childCount - 1;
                        }
                        else
                        {
                            num -= 1;
                        }
                    }
                    else
                    {
                        // Forward order wraps: with four children, num 3 plus 1 equals 4, so num
                        // returns to 0.
                        if (num + 1 == path.transform.childCount)
                        {
                            num = 0;
                        }
                        else
                        {
                            num += 1;
                        }
                    }
                }
                else
                {
                    num = Random.Range(0, waypoints.Length);

                }
            }
        }
        
    }


    public void Move()
    {
        this.gameObject.transform.LookAt(path.transform.GetChild(num).transform.position);
        // Move turns toward the target first, so forward points at it and each second covers speed
        // units.
        this.gameObject.transform.position += (this.gameObject.transform.forward * speed * Time.deltaTime);
        
    }


}
