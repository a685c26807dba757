/*
 * Fills or empties, in the editor, the ObjectPositioner children of a layout with prefab copies.
 * OnEnable stores the positioners, both managers and the object's name in static fields, so the
 * static methods act on whichever instance was enabled last and cannot run until one has been.
 * GOInstantiate takes, for each positioner, the first prefab of the pool list matching its type at
 * the current difficulty level and parents a copy under it. DeleteOBJ removes the first child of
 * each positioner.
 */
using UnityEngine;

[ExecuteInEditMode]
public class InstantiateGOBJ : MonoBehaviour
{
    /// <summary>
    /// These static fields are shared by every instance, so enabling a second layout replaces the
    /// first one's positioners and name.
    /// </summary>
    private static ObjectPositioner[] positioners;
    public static PoolManager poolManager;
    public static GameManager gameManager;
    static string objName;

    public void OnEnable()
    {
        positioners = transform.GetComponentsInChildren<ObjectPositioner>();
        poolManager = PoolManager.GetInstance();
        gameManager = GameManager.GetInstance();
        objName = gameObject.name;
    }

    public static void DeleteOBJ()
    {
        // Expects each positioner to hold at least one child, as GOInstantiate leaves it.
        for (int i = 0; i < positioners.Length; i++)
        {
            // You have to use DestroyImmediate, not Destroy
            DestroyImmediate(positioners[i].transform.GetChild(0).gameObject);
        }
    }

    public static void GOInstantiate()
    {
        GameObject o = null;

        for (int i = 0; i < positioners.Length; i++)
        {
            // The type comes from the positioner's objectType entry at
            // GameManager.difficultyLevel, so that level must be a valid index into it.
            switch (positioners[i].objectType[gameManager.difficultyLevel])
            {
                case PoolObjectType.LittleRock:
                    // Each case copies only element 0 of the pool's prefab list for its type.
                    o = Instantiate(poolManager.littleRockPrefabs[0]);
                    break;
                case PoolObjectType.MediumRock:
                    o = Instantiate(poolManager.mediumRockPrefabs[0]);
                    break;
                case PoolObjectType.BigRock:
                    o = Instantiate(poolManager.bigRockPrefabs[0]);
                    break;
                case PoolObjectType.Diamond:
                    o = Instantiate(poolManager.diamondPrefabs[0]);
                    break;
                case PoolObjectType.Coin:
                    o = Instantiate(poolManager.coinPrefabs[0]);
                    break;
                case PoolObjectType.Trunk:
                    o = Instantiate(poolManager.trunkPrefabs[0]);
                    break;
                case PoolObjectType.RotatingTrunk:
                    o = Instantiate(poolManager.rotatingTrunkPrefabs[0]);
                    break;
                case PoolObjectType.Magnet:
                    o = Instantiate(poolManager.magnetPrefabs[0]);
                    break;
                case PoolObjectType.Ramp:
                    o = Instantiate(poolManager.rampPrefabs[0]);
                    break;
                case PoolObjectType.Invincibility:
                    o = Instantiate(poolManager.invincibilityPrefabs[0]);
                    break;
                case PoolObjectType.Ark:
                    o = Instantiate(poolManager.arkPrefabs[0]);
                    break;
                case PoolObjectType.BonusArk:
                    o = Instantiate(poolManager.bonusArkPrefabs[0]);
                    break;
                case PoolObjectType.Shark:
                    o = Instantiate(poolManager.sharkPrefabs[0]);
                    break;
                case PoolObjectType.DangerSign:
                    o = Instantiate(poolManager.dangerSignPrefabs[0]);
                    break;
                case PoolObjectType.SpeedUp:
                    o = Instantiate(poolManager.speedUpPrefabs[0]);
                    break;
                case PoolObjectType.SlowDown:
                    o = Instantiate(poolManager.slowDownPrefabs[0]);
                    break;
                case PoolObjectType.Vortex:
                    o = Instantiate(poolManager.vortexPrefabs[0]);
                    break;
                case PoolObjectType.Mine:
                    o = Instantiate(poolManager.minePrefabs[0]);
                    break;
                case PoolObjectType.Pillar:
                    o = Instantiate(poolManager.pillarPrefabs[0]);
                    break;
                case PoolObjectType.Barrel:
                    o = Instantiate(poolManager.barrelPrefabs[0]);
                    break;
                case PoolObjectType.MovingTrunk:
                    o = Instantiate(poolManager.movingTrunkPrefabs[0]);
                    break;
                case PoolObjectType.Lotus:
                    o = Instantiate(poolManager.flowerLotusPrefabs[0]);
                    break;
                case PoolObjectType.Bamboo:
                    o = Instantiate(poolManager.bambooPrefabs[0]);
                    break;
                // A type with no case still gets an empty GameObject, so every positioner ends up
                // with a child for DeleteOBJ to remove.
                default:
                    o = new GameObject();
                    break;
            }

            // Parenting first and then resetting the local transform puts the copy exactly on the
            // positioner, with no added rotation and unit scale.
            o.transform.parent = positioners[i].transform;
            // Instantiate names copies with a (Clone) suffix, so a layout named Chunk3 and a
            // prefab named Rock give Chunk3_Rock(Clone); the empty default object becomes
            // Chunk3_New Game Object.
            o.name = objName + "_" + o.name;
            o.transform.localPosition = Vector3.zero;
            o.transform.localRotation = Quaternion.identity;
            o.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
