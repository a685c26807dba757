/*
 * Tags a land piece with its type index and slot, and asks FieldManager to recycle it once it
 * leaves the collider named Deactivator.
 */
using UnityEngine;

public class FieldInformation : MonoBehaviour
{
    public int ID;
    public int actualPlace;
    private FieldManager fieldManager;

    private void Awake()
    {
        fieldManager = FieldManager.GetInstance();
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.name == "Deactivator")
        {
            fieldManager.ChangeField(this.gameObject);
        }
    }
}
