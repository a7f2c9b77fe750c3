/*
 * On start, gathers the ParticleSystems on this object and its children and iterates over them.
 * The public multiplier value defaults to 1.
 */
using UnityEngine;

namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        public float multiplier = 1;


        private void Start()
        {
            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem system in systems)
            {
            }
        }
    }
}
