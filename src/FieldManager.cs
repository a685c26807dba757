/*
 * Lays out land pieces along both banks and recycles them. Each side has four slots at fixed
 * positions and three piece types, and each type is a queue of spare pieces filled from the
 * inspector lists. Awake fills slots 0 to 2 on each side, and placing slot 0 also fills slot 3
 * with the same type. When a piece reports leaving the Deactivator, ChangeField parks it out of
 * view, returns it to its type's queue and refills its slot. A piece's FieldInformation.ID must
 * equal the index of its type queue, since that is where it is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FieldManager : MonoBehaviour
{
    private static FieldManager instance;

    public List<GameObject> leftFieldsTypeA = new List<GameObject>(3);
    public List<GameObject> leftFieldsTypeB = new List<GameObject>(3);
    public List<GameObject> leftFieldsTypeC = new List<GameObject>(3);

    public List<GameObject> rightFieldsTypeA = new List<GameObject>(3);
    public List<GameObject> rightFieldsTypeB = new List<GameObject>(3);
    public List<GameObject> rightFieldsTypeC = new List<GameObject>(3);

    public List<Vector3> leftLandPositions;
    public List<Vector3> rightLandPositions;

    /// <summary>
    /// Type index currently placed in each of the four slots, or -1 while a slot is still empty;
    /// PlaceField reads it to avoid repeating a neighbour's type.
    /// </summary>
    private List<int> leftLandsID;
    private List<int> rightLandsID;

    private Queue<GameObject> leftFieldsTypeQueueA;
    private Queue<GameObject> leftFieldsTypeQueueB;
    private Queue<GameObject> leftFieldsTypeQueueC;

    private Queue<GameObject> rightFieldsTypeQueueA;
    private Queue<GameObject> rightFieldsTypeQueueB;
    private Queue<GameObject> rightFieldsTypeQueueC;

    private Queue<GameObject>[] leftFields;
    private Queue<GameObject>[] rightFields;

    /// <summary>
    /// The piece in slot 3 on each side, kept so it can be returned to its queue when slot 0 is
    /// placed again.
    /// </summary>
    private GameObject lastFieldLeft;
    private GameObject lastFieldRight;

    void Awake()
    {
        leftFields = new Queue<GameObject>[3];
        rightFields = new Queue<GameObject>[3];

        leftFieldsTypeQueueA = new Queue<GameObject>(leftFieldsTypeA);
        leftFieldsTypeQueueB = new Queue<GameObject>(leftFieldsTypeB);
        leftFieldsTypeQueueC = new Queue<GameObject>(leftFieldsTypeC);

        rightFieldsTypeQueueA = new Queue<GameObject>(rightFieldsTypeA);
        rightFieldsTypeQueueB = new Queue<GameObject>(rightFieldsTypeB);
        rightFieldsTypeQueueC = new Queue<GameObject>(rightFieldsTypeC);

        leftFields[0] = leftFieldsTypeQueueA;
        leftFields[1] = leftFieldsTypeQueueB;
        leftFields[2] = leftFieldsTypeQueueC;

        rightFields[0] = rightFieldsTypeQueueA;
        rightFields[1] = rightFieldsTypeQueueB;
        rightFields[2] = rightFieldsTypeQueueC;

        leftLandsID = Enumerable.Repeat(-1, 4).ToList();
        rightLandsID = Enumerable.Repeat(-1, 4).ToList();

        for (int i = 0; i < 3; i++)
        {
            PlaceField(i, leftLandsID, leftLandPositions, leftFields);
            PlaceField(i, rightLandsID, rightLandPositions, rightFields);
        }
    }

    /// <summary>
    /// Picks a random starting type and steps through types 0, 1, 2 in turn until one differs from
    /// the previous slot's type and has enough spare pieces. Slot 0 is compared with slot 2 and
    /// needs two pieces, because slot 3 takes a second piece of the same type and follows slot 2.
    /// </summary>
    private void PlaceField(int position, List<int> sideLands, List<Vector3> sideLandPositions, Queue<GameObject>[] sideFields)
    {
        bool choosenField = false;
        int choosenFieldType = UnityEngine.Random.Range(0, 3);

        while (choosenField == false)
        {
            // Example: placing slot 1 while slot 0 holds type 1, with Random giving 1. Type 1 is
            // rejected, then type 2 is taken if its queue is not empty, else type 0 is tried.
            if ((position == 0 && sideLands[2] != choosenFieldType && sideFields[choosenFieldType].Count >= 2) || (position != 0 && sideLands[position - 1] != choosenFieldType && sideFields[choosenFieldType].Count >= 1))
            {
                choosenField = true;
            }
            else
            {
                choosenFieldType = choosenFieldType == 2 ? 0 : choosenFieldType + 1;
            }
        }

        GameObject field = sideFields[choosenFieldType].Dequeue();
        FieldInformation fieldInformation = field.GetComponent<FieldInformation>();
        fieldInformation.actualPlace = position;
        field.transform.position = sideLandPositions[position];
        sideLands[position] = choosenFieldType;

        if (position == 0)
        {
            // The side is told apart by the sign of the slot's x, with negative x meaning the left
            // bank.
            GameObject sideField = sideLandPositions[position].x < 0 ? lastFieldLeft : lastFieldRight;

            if (sideField != null)
            {
                FieldInformation sideFieldInformation = sideField.GetComponent<FieldInformation>();
                sideFields[sideFieldInformation.ID].Enqueue(sideField);
                // The old slot 3 piece is queued again and parked at (300, 300) rather than
                // disabled.
                sideFieldInformation.transform.position = new Vector3(300, 300);
            }

            field = sideFields[choosenFieldType].Dequeue();
            fieldInformation = field.GetComponent<FieldInformation>();
            fieldInformation.actualPlace = 3;
            field.transform.position = sideLandPositions[3];
            sideLands[3] = choosenFieldType;

            if (sideLandPositions[position].x < 0)
                lastFieldLeft = field;
            else
                lastFieldRight = field;
        }
    }

    public void ChangeField(GameObject field)
    {
        FieldInformation fieldInformation = field.GetComponent<FieldInformation>();
        Vector3 fieldPosition = field.transform.position;

        // The leaving piece is parked and queued before its slot is refilled, so it can be picked
        // again for the same slot if its type passes the checks.
        field.transform.position = new Vector3(300, 300);

        List<int> sideLands = null;
        List<Vector3> sideLandPositions = null;
        Queue<GameObject>[] sideFields = null;

        // The side is chosen from the piece's x before it was parked.
        if (fieldPosition.x < 0)
        {
            leftFields[fieldInformation.ID].Enqueue(field);
            sideLands = leftLandsID;
            sideLandPositions = leftLandPositions;
            sideFields = leftFields;
        }
        else
        {
            rightFields[fieldInformation.ID].Enqueue(field);
            sideLands = rightLandsID;
            sideLandPositions = rightLandPositions;
            sideFields = rightFields;
        }

        PlaceField(fieldInformation.actualPlace, sideLands, sideLandPositions, sideFields);
    }

    public static FieldManager GetInstance()
    {
        if (instance == null)
        {
            instance = GameObject.Find("FieldManager").GetComponent<FieldManager>();
        }

        return instance;
    }
}
