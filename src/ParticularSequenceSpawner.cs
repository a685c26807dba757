/*
 * Sets up a test screen for spawning one chosen raft sequence on demand. Awake fills the pools
 * with sequences and obstacles. Start then reads three sequence lists from the pool, indexed 0, 1
 * and 2 for normal, bonus and hardcore. UpdateSequences fills the level dropdown with indices into
 * the list picked by the type dropdown, so it needs those lists first. SpawnLevel takes the chosen
 * index, passes the difficulty to GameManager, and activates that sequence ahead of the camera.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ParticularSequenceSpawner : MonoBehaviour {

    private PoolManager poolManager;
    private GameManager gameManager;
 
    public Dropdown levels;
    public Dropdown difficulties;
    public Dropdown types;
    public InputField speed;

    /// <summary>
    /// Each list is picked by types.value: 0 selects normalSequences, 1 selects bonusSequences, and
    /// any other value selects hardcoreSequences.
    /// </summary>
    private List<GameObject> normalSequences;
    private List<GameObject> bonusSequences;
    private List<GameObject> hardcoreSequences;

    private void Awake() {
        poolManager = PoolManager.GetInstance();
        gameManager = GameManager.GetInstance();

        // Pools are filled in Awake so the sequence lists exist when Start asks for them, since
        // Start runs after the Awake calls of objects present at load.
        poolManager.InstantiateRaftSequences();
        poolManager.InstantiateSpecificObject(PoolObjectType.LittleRock, 40);
        poolManager.InstantiateSpecificObject(PoolObjectType.MediumRock, 60);
        poolManager.InstantiateSpecificObject(PoolObjectType.BigRock, 12);
        poolManager.InstantiateSpecificObject(PoolObjectType.Trunk, 100);
        poolManager.InstantiateSpecificObject(PoolObjectType.RotatingTrunk, 20);
        poolManager.InstantiateSpecificObject(PoolObjectType.Shark, 20);
        poolManager.InstantiateSpecificObject(PoolObjectType.Diamond, 250);
        poolManager.InstantiateSpecificObject(PoolObjectType.Coin, 150);
        poolManager.InstantiateSpecificObject(PoolObjectType.Magnet, 6);
        poolManager.InstantiateSpecificObject(PoolObjectType.Ramp, 10);
        poolManager.InstantiateSpecificObject(PoolObjectType.Invincibility, 6);
        poolManager.InstantiateSpecificObject(PoolObjectType.Ark, 2);
        poolManager.InstantiateSpecificObject(PoolObjectType.BonusArk, 2);
        poolManager.InstantiateSpecificObject(PoolObjectType.DangerSign, 3);
        poolManager.InstantiateSpecificObject(PoolObjectType.SpeedUp, 6);
        poolManager.InstantiateSpecificObject(PoolObjectType.SlowDown, 6);
        poolManager.InstantiateSpecificObject(PoolObjectType.Vortex, 10);
        poolManager.InstantiateSpecificObject(PoolObjectType.Mine, 25);
        poolManager.InstantiateSpecificObject(PoolObjectType.Pillar, 40);
        poolManager.InstantiateSpecificObject(PoolObjectType.Barrel, 20);
        poolManager.InstantiateSpecificObject(PoolObjectType.MovingTrunk, 20);
        poolManager.InstantiateSpecificObject(PoolObjectType.ArrivalLine, 1);
    }

    private void Start() {
        normalSequences = poolManager.GetListSequences(0);
        bonusSequences = poolManager.GetListSequences(1);
        hardcoreSequences = poolManager.GetListSequences(2);

        UpdateSequences();
    }

    public void UpdateSequences() {
        // Clearing first stops options from piling up each time the type dropdown changes.
        levels.options.Clear();

        if (types.value == 0) {
            // Only normal sequences let the player pick a difficulty, but SpawnLevel still reads
            // difficulties.value for every type.
            difficulties.enabled = true;

            for(int i=0 ; i< normalSequences.Count ; i++) {
                // The option text is just the index, so the dropdown value maps straight to a list
                // index in SpawnLevel.
                Dropdown.OptionData myData = new Dropdown.OptionData(i.ToString());
                levels.options.Add(myData);
            }
        }
        else if (types.value == 1) {
            difficulties.enabled = false;

            for (int i=0 ; i< bonusSequences.Count ; i++) {
                Dropdown.OptionData myData = new Dropdown.OptionData(i.ToString());
                levels.options.Add(myData);
            }
        }
        else {
            difficulties.enabled = false;

            for (int i=0 ; i< hardcoreSequences.Count ; i++) {
                Dropdown.OptionData myData = new Dropdown.OptionData(i.ToString());
                levels.options.Add(myData);
            }
        }
        // Resetting to 0 keeps the selection inside the new list, for example after moving from a
        // list of 10 at value 8 to a list of 3.
        levels.value = 0;
    }

    public void SpawnLevel() {
        int level = levels.value;
        int difficultyLevel = difficulties.value;

        // The flag is cleared and the level set here, so GameManager takes this difficulty instead
        // of choosing one.
        gameManager.difficultyLevelHasToBeDefined = false;
        gameManager.sequenceDifficultyLevel = difficultyLevel;


        GameObject sequenceToSpawn = null;

        if (types.value == 0) {
            // level is always an index built by UpdateSequences for the current type, so it stays
            // in range unless the type changed without a refresh.
            sequenceToSpawn = normalSequences[level];
        } else if (types.value == 1) {
            sequenceToSpawn = bonusSequences[level];
        } else {
            sequenceToSpawn = hardcoreSequences[level];
        }


        // spawn sequence at a precise place
        sequenceToSpawn.transform.position = new Vector3(0, 0, Camera.main.transform.position.z + 36);
        // The sequence is a pooled object, so activating it is what makes it appear, 36 units
        // ahead of the camera on z.
        sequenceToSpawn.SetActive(true);
    }

    public void SpeedChange() {
        // int.Parse throws a FormatException when the field does not hold an integer.
        gameManager.ChangeSpeed(int.Parse(speed.text), true);
    }
}
