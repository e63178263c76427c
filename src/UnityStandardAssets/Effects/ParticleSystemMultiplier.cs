using UnityEngine;


// this script can be used to modify the size, speed, lifetime
// and gravity of all child particle systems from a single place.
// handy if you have a particle poof that needs to be different sizes
// but the other parameters left the same.
namespace UnityStandardAssets.Effects
{
    public class ParticleSystemMultiplier : MonoBehaviour
    {
        public float multiplier = 1;

        // Use this for initialization
        private void Start()
        {
            // multiply the main "knobs".
            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem ps in systems)
            {
                ps.startSize *= multiplier;
                ps.startSpeed *= multiplier;
                // The midpoint of multiplier and 1, so a multiplier of 2 gives 1.5x lifetime.
                ps.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f); // make bigger particles last slightly longer to stay in proportion
                // Clears particles already emitted at the old sizes and restarts. The multiplier
                // is read only here in Start.
                ps.Clear();
                ps.Play();
            }
        }
    }
}
