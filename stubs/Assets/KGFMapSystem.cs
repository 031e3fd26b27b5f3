// Stand-in for the KGF minimap asset: the map follows the object it is given.
using UnityEngine;

public class KGFMapSystem : MonoBehaviour
{
    public GameObject target;

    public void SetTarget(GameObject targetObject) { target = targetObject; }
}
