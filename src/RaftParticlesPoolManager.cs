using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out copies of the pick-up particle; a copy that is not playing is free again.
/// </summary>
public class RaftParticlesPoolManager : MonoBehaviour
{
    private static RaftParticlesPoolManager instance;

    public ParticleSystem pickUpParticlePrefab;
    public int poolSize = 5;

    private List<ParticleSystem> pickUpParticles = new List<ParticleSystem>();

    private RaftParticlesPoolManager()
    { }

    private void Awake()
    {
        for (int i = 0; i < poolSize; i++)
            pickUpParticles.Add(Instantiate(pickUpParticlePrefab));
    }

    /// <summary>
    /// A free copy, or a new one when all are playing.
    /// </summary>
    public ParticleSystem GetPickUpParticle()
    {
        ParticleSystem particle = pickUpParticles.Find(p => !p.isPlaying);

        if (particle == null)
        {
            particle = Instantiate(pickUpParticlePrefab);
            pickUpParticles.Add(particle);
        }

        return particle;
    }

    public static RaftParticlesPoolManager GetInstance()
    {
        if (instance == null)
        {
            instance = GameObject.Find("RaftParticlesPoolManager").GetComponent<RaftParticlesPoolManager>();
        }

        return instance;
    }
}
