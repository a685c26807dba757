/*
 * Spins the object in place around world up, by angle degrees on each physics step, since the
 * pivot is its own position.
 */
using UnityEngine;

public class TurnAround : MonoBehaviour {

    private Transform ownTransform;
    public float angle = 4f;

    private void Awake() {
        ownTransform = transform;
    }

    private void FixedUpdate() {
        Orbit();
    }

    private void Orbit() {
        transform.RotateAround(ownTransform.position, Vector3.up, angle);
    }
}
