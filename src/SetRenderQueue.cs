/*
 * Sets the render queue of the renderer's shared materials at Start and again on every Inspector
 * change through OnValidate.
 */
using UnityEngine;

[AddComponentMenu("Effects/SetRenderQueue")]
[RequireComponent(typeof(Renderer))]
public class SetRenderQueue : MonoBehaviour {

    public int[] queues;

    [Tooltip("Background=1000, Geometry=2000, AlphaTest=2450, Transparent=3000, Overlay=4000")]
    public int queue = 1;

    void Start() {

        Renderer rend = GetComponent<Renderer>();
        // If queues is null, nothing is changed, not even the single queue value.
        if (!rend || !rend.sharedMaterial || queues == null) return;

        // queues[i] is applied next for each material slot, so queues[0] overrides this value on
        // the first material.
        rend.sharedMaterial.renderQueue = queue;

        for (int i = 0; i < queues.Length && i < rend.sharedMaterials.Length; i++)
            rend.sharedMaterials[i].renderQueue = queues[i];
    }

    void OnValidate() {

        Start();
    }

}
