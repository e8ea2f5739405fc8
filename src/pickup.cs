/*
 * Collectible that, when collected, destroys the fruit object and plays a burst of pickupCount
 * particles. Each LateUpdate then pulls those particles toward the player, and the script disables
 * itself once none remain.
 */
using UnityEngine;

public class pickup : MonoBehaviour
{
    public int pickupCount;
    public ParticleSystem pickups;
    public GameObject fruit;

    Transform playerTrans;
    ParticleSystem.Particle[] particles;
    bool canMove;
    bool collected;

    // Start is called before the first frame update
    public void Start()
    {
        canMove = false;
        playerTrans = FindObjectOfType<PlayerController>().GetComponent<Transform>();
        // The first burst emits pickupCount particles at time 0, and the buffer is sized to match.
        pickups.emission.SetBurst(0, new ParticleSystem.Burst(0, pickupCount));
        particles = new ParticleSystem.Particle[pickupCount];
    }
    public void collect()
    {
        // Calls after the first do nothing.
        if (!collected)
        {
            pickups.Play();
            Destroy(fruit);
            canMove = true;
            collected = true;
        }
    }

    public void LateUpdate()
    {
        if (canMove)
        {
            int particlesNum = pickups.GetParticles(particles);
            for (int i = 0; i < particlesNum; i++)
            {
                ParticleSystem.Particle p = particles[i];
                // Only particles with under 18 seconds of life left are steered.
                if(p.remainingLifetime < 18)
                {
                    Vector2 particlePos = pickups.transform.TransformPoint(p.position);
                    Vector2 personPos = playerTrans.position;
                    // The remaining gap is scaled by 0.9*(remainingLifetime+2.9)/startLifetime, so
                    // it shrinks as the particle ages, e.g. startLifetime 20 with 8 left keeps
                    // about 0.49 of the gap.
                    Vector2 difference = (personPos - particlePos) * (0.9f * (p.remainingLifetime + 2.9f) / p.startLifetime);
                    // Positions are turned into world space for the move and back into the
                    // particle system's space before being written.
                    p.position = pickups.transform.InverseTransformPoint(personPos - difference);
                }
                particles[i] = p;
            }
            pickups.SetParticles(particles, particlesNum);
            // Once every particle has died, LateUpdate stops running.
            if(particlesNum == 0)
            {
                enabled = false;
            }
        }
    }
}
