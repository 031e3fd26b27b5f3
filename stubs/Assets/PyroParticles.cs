// Stand-in for the rest of the DigitalRuby PyroParticles asset (two of its files are in src/): the
// collision handler type and the projectile that implements it.
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public interface ICollisionHandler
    {
        void HandleCollision(GameObject obj, Collision col);
    }

    /// <summary>The fireball: hands itself to the collision forwarder under it, and ends a few seconds
    /// after its first hit.</summary>
    public class FireProjectileScript : MonoBehaviour, ICollisionHandler
    {
        public float lifeAfterHit = 2;

        void Start()
        {
            GetComponentInChildren<FireCollisionForwardScript>().CollisionHandler = this;
        }

        public void HandleCollision(GameObject obj, Collision col)
        {
            Destroy(gameObject, lifeAfterHit);
        }
    }
}
