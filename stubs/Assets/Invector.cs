// Stand-in for the Invector third-person AI asset: only the health its callers read and lower.
using UnityEngine;

namespace Invector
{
    public class v_AIController : MonoBehaviour
    {
        public float currentHealth = 100;
    }
}
