/*
 * Applies one impulse explosion, one frame after start, to each distinct rigidbody within a radius
 * scaled by the particle multiplier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ExplosionPhysicsForce : MonoBehaviour
    {
        public float explosionForce = 4;

        IEnumerator Start()
        {
            yield return null;

            float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;

            // With multiplier 2, the radius is 20, the force is 8 with the default explosionForce
            // of 4, and the upward modifier is 2.
            float radius = 10 * multiplier;
            Collider[] hits = Physics.OverlapSphere(transform.position, radius);
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Collider hit in hits)
            {
                // Several colliders can share one rigidbody, and this check keeps that body from
                // being pushed more than once.
                if (hit.attachedRigidbody != null && !bodies.Contains(hit.attachedRigidbody))
                {
                    bodies.Add(hit.attachedRigidbody);
                }
            }
            foreach (Rigidbody body in bodies)
            {
                body.AddExplosionForce(explosionForce * multiplier, transform.position, radius, 1 * multiplier, ForceMode.Impulse);
            }
        }
    }
}
