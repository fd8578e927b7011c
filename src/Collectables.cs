using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A collectable placed in the level.
/// </summary>
public class Collectables : MonoBehaviour
{
    public enum CollectableType { Baylon = 0, Rubito, Raptor, Traptor }

    public CollectableType collectableType;

    public int id;

    /// <summary>
    /// Registers its id under its type, so the stats know how many the level holds.
    /// </summary>
    void Start()
    {
        var maxCollectables = MySingleton<Manager>.Instance.stats.maxCollectables;
        if (!maxCollectables.ContainsKey(collectableType))
        {
            maxCollectables.Add(collectableType, new List<int>());
        }
        maxCollectables[collectableType].Add(id);
    }
}
