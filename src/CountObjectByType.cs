/*
 * Tallies, in the editor, which pooled object types the child ObjectPositioner components place at
 * a given level; the positioners are gathered on enable.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class CountObjectByType : MonoBehaviour
{
    public Dictionary<string, int>[] objName;
    private ObjectPositioner[] positioners;

    public void OnEnable()
    {
        positioners = gameObject.GetComponentsInChildren<ObjectPositioner>();
    }

    public Dictionary<string, int> GetAllObject(int level)
    {
        Dictionary<string, int> generatedObject = new Dictionary<string, int>();

        // Seeds a zero count for enum values 0 to 26 so the += below finds its key; a type name
        // outside them throws.
        for (int i = 0; i < 27; i++)
        {
            generatedObject.Add(((PoolObjectType)i).ToString(), 0);
        }

        for (int i = 0; i < positioners.Length; i++)
        {
            generatedObject[positioners[i].objectType[level].ToString()] += 1;
        }

        return generatedObject;
    }
}
