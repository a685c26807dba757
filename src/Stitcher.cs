/*
 * Moves skinned clothing onto an avatar. Stitch catalogs every transform in the avatar by name. It
 * then makes an empty copy of the clothing root under the avatar, plus one child per skinned mesh.
 * Each mesh's bones are then swapped for the avatar transforms with the same names, so the
 * clothing follows the avatar's skeleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stitcher
{
  public Stitcher() {}

  public GameObject Stitch(GameObject sourceClothing, GameObject targetAvatar) 
  {
    // The catalog covers the whole avatar hierarchy, the root included.
    var transformCatalog = new TransformCatalog(targetAvatar.transform);

    var skinnedMeshRendererList = sourceClothing.GetComponentsInChildren<SkinnedMeshRenderer>();
    // Only an empty child with the source's name and local transform is created. The meshes are
    // added below, each on its own child, as an object holds only one renderer.
    var stitchedClothing = AddChild(sourceClothing, targetAvatar.transform);     

    foreach (var skinnedMeshRenderer in skinnedMeshRendererList)
    {
      var stitchedClothingSkinnedMeshRenderer = AddSkinnedMeshRenderer(skinnedMeshRenderer, AddChild(skinnedMeshRenderer.gameObject, stitchedClothing.transform));
      // Bones are matched by name only. A name missing from the avatar leaves a null entry in the
      // bone array.
      stitchedClothingSkinnedMeshRenderer.bones = TranslateTransforms(skinnedMeshRenderer.bones, transformCatalog);
    }

    return stitchedClothing;
  }


  private GameObject AddChild(GameObject source, Transform parent) {
    // The object initializer sets parent first, so the local position, rotation and scale are
    // applied relative to the new parent.
    return new GameObject(source.name) 
    { 
      transform = 
      { 
        parent = parent,
        localPosition = source.transform.localPosition,
        localRotation = source.transform.localRotation,
        localScale = source.transform.localScale
      }
    };
  }

  private SkinnedMeshRenderer AddSkinnedMeshRenderer(SkinnedMeshRenderer source, GameObject parent) {
    var skinnedMeshRenderer = parent.AddComponent<SkinnedMeshRenderer>();
    skinnedMeshRenderer.sharedMesh = source.sharedMesh;
    skinnedMeshRenderer.materials = source.materials;
    return skinnedMeshRenderer;
  }

  private Transform [] TranslateTransforms(Transform[] sources, TransformCatalog transformCatalog) {
    var targets = new Transform[sources.Length];

    for (var i = 0; i < sources.Length; i++) {
      targets[i] = DictionaryExtensions.Find(transformCatalog, sources[i].name);
    }

    return targets;
  }

  private class TransformCatalog : Dictionary<string, Transform> 
  {
    public TransformCatalog(Transform transform) {
      Catalog(transform);
    }

    private void Catalog(Transform transform) {

      // Dictionary.Add throws an ArgumentException if two transforms in the hierarchy share a
      // name.
      this.Add(transform.name, transform);

      foreach (Transform child in transform) 
      {
        Catalog(child);  
      }
    }
  }

  private class DictionaryExtensions
  {
    /// <summary>
    /// Returns default(TValue), which is null for Transform, when the key is absent.
    /// </summary>
    public static TValue Find<TKey, TValue>(Dictionary<TKey, TValue> source, TKey key) {
      TValue value;
      source.TryGetValue(key, out value);
      return value;
    }
  }
}
