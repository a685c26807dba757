/*
 * Builds the pools up front and hands out inactive copies. InstantiateSpecificObject fills a
 * per-type list from that type's prefab array, InstantiateRaftSequences makes one copy of every
 * sequence prefab keyed by the sequence type's int value, and GetObject and GetListSequences read
 * them back. An object counts as free exactly while it is inactive, so activating a returned copy
 * claims it and DeactivateObject frees it. GetObject creates nothing: it yields null once every
 * copy of a type is active, and a type whose prefab array is empty or unassigned never gets a
 * pool.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps inactive copies of the raft objects and sequences; a copy is named after its type, as
/// BonusManager and InstantDeathChecker match on those names.
/// </summary>
public class PoolManager : MonoBehaviour
{
    private static PoolManager instance;

    public GameObject[] littleRockPrefabs, mediumRockPrefabs, bigRockPrefabs, diamondPrefabs, coinPrefabs, trunkPrefabs;
    public GameObject[] rotatingTrunkPrefabs, movingTrunkPrefabs, magnetPrefabs, rampPrefabs, invincibilityPrefabs, arkPrefabs;
    public GameObject[] bonusArkPrefabs, sharkPrefabs, dangerSignPrefabs, speedUpPrefabs, slowDownPrefabs, vortexPrefabs;
    public GameObject[] minePrefabs, pillarPrefabs, barrelPrefabs, flowerLotusPrefabs, bambooPrefabs, arrivalLinePrefabs;

    public GameObject[] normalSequencePrefabs, bonusSequencePrefabs, hardcoreSequencePrefabs, tutorialSequencePrefabs, transitionSequencePrefabs;

    /// <summary>
    /// One list per object type, created on the first InstantiateSpecificObject call for that type;
    /// later calls for the same type append to it.
    /// </summary>
    private Dictionary<PoolObjectType, List<GameObject>> pools = new Dictionary<PoolObjectType, List<GameObject>>();
    /// <summary>
    /// Keyed by (int)RaftSequenceType, so GetListSequences callers pass the enum's int value.
    /// </summary>
    private Dictionary<int, List<GameObject>> sequences = new Dictionary<int, List<GameObject>>();

    private PoolManager()
    { }

    /// <summary>
    /// A type with no case here gets null, which InstantiateSpecificObject treats like an empty
    /// array and skips.
    /// </summary>
    private GameObject[] GetPrefabs(PoolObjectType type)
    {
        switch (type)
        {
            case PoolObjectType.LittleRock: return littleRockPrefabs;
            case PoolObjectType.MediumRock: return mediumRockPrefabs;
            case PoolObjectType.BigRock: return bigRockPrefabs;
            case PoolObjectType.Diamond: return diamondPrefabs;
            case PoolObjectType.Coin: return coinPrefabs;
            case PoolObjectType.Trunk: return trunkPrefabs;
            case PoolObjectType.RotatingTrunk: return rotatingTrunkPrefabs;
            case PoolObjectType.MovingTrunk: return movingTrunkPrefabs;
            case PoolObjectType.Magnet: return magnetPrefabs;
            case PoolObjectType.Ramp: return rampPrefabs;
            case PoolObjectType.Invincibility: return invincibilityPrefabs;
            case PoolObjectType.Ark: return arkPrefabs;
            case PoolObjectType.BonusArk: return bonusArkPrefabs;
            case PoolObjectType.Shark: return sharkPrefabs;
            case PoolObjectType.DangerSign: return dangerSignPrefabs;
            case PoolObjectType.SpeedUp: return speedUpPrefabs;
            case PoolObjectType.SlowDown: return slowDownPrefabs;
            case PoolObjectType.Vortex: return vortexPrefabs;
            case PoolObjectType.Mine: return minePrefabs;
            case PoolObjectType.Pillar: return pillarPrefabs;
            case PoolObjectType.Barrel: return barrelPrefabs;
            case PoolObjectType.Lotus: return flowerLotusPrefabs;
            case PoolObjectType.Bamboo: return bambooPrefabs;
            case PoolObjectType.ArrivalLine: return arrivalLinePrefabs;
            default: return null;
        }
    }

    private GameObject[] GetSequencePrefabs(RaftSequenceType type)
    {
        switch (type)
        {
            case RaftSequenceType.Normal: return normalSequencePrefabs;
            case RaftSequenceType.Bonus: return bonusSequencePrefabs;
            case RaftSequenceType.Hardcore: return hardcoreSequencePrefabs;
            case RaftSequenceType.Tutorial: return tutorialSequencePrefabs;
            // Any sequence type not named above gets the transition prefabs.
            default: return transitionSequencePrefabs;
        }
    }

    /// <summary>
    /// Makes number inactive copies, going through the type's prefabs in turn.
    /// </summary>
    public void InstantiateSpecificObject(PoolObjectType type, int number)
    {
        GameObject[] prefabs = GetPrefabs(type);
        if (prefabs == null || prefabs.Length == 0)
            return;

        if (!pools.ContainsKey(type))
            pools[type] = new List<GameObject>();

        for (int i = 0; i < number; i++)
        {
            // Cycles through the prefabs: with 3 prefabs and number 7, the copies come from
            // prefabs 0, 1, 2, 0, 1, 2, 0.
            GameObject o = Instantiate(prefabs[i % prefabs.Length]);
            // Every copy of a type gets the same name, the enum name, whichever prefab it came
            // from.
            o.name = type.ToString();
            o.SetActive(false);
            pools[type].Add(o);
        }
    }

    public void InstantiateRaftSequences()
    {
        foreach (RaftSequenceType type in System.Enum.GetValues(typeof(RaftSequenceType)))
        {
            List<GameObject> list = new List<GameObject>();
            GameObject[] prefabs = GetSequencePrefabs(type);

            // An unassigned array leaves the list empty, so every sequence type still gets a key.
            for (int i = 0; prefabs != null && i < prefabs.Length; i++)
            {
                GameObject o = Instantiate(prefabs[i]);
                o.name = prefabs[i].name;
                o.SetActive(false);
                list.Add(o);
            }

            // Assigning rather than appending means a later call replaces the list stored for that
            // type.
            sequences[(int)type] = list;
        }
    }

    public List<GameObject> GetListSequences(int id)
    {
        // An unknown id yields a new empty list rather than null; adding to it does not change the
        // stored sequences.
        return sequences.ContainsKey(id) ? sequences[id] : new List<GameObject>();
    }

    /// <summary>
    /// A free (inactive) pooled object of the type, or null when there is none.
    /// </summary>
    public GameObject GetObject(PoolObjectType type)
    {
        if (!pools.ContainsKey(type))
            return null;

        // Returns the first inactive copy in creation order; the caller must activate it, or the
        // next call hands out the same object again.
        return pools[type].Find(o => !o.activeSelf);
    }

    public void DeactivateObject(GameObject o)
    {
        // Deactivating is all it takes for the next GetObject call to hand this object out again.
        o.SetActive(false);
    }

    public static PoolManager GetInstance()
    {
        if (instance == null)
        {
            instance = GameObject.Find("PoolManager").GetComponent<PoolManager>();
        }

        return instance;
    }
}
