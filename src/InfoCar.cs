using UnityEngine;

/// <summary>
/// What the game knows of one car: its collectables and whether it is bought.
/// </summary>
public class InfoCar : MonoBehaviour
{
    public enum PurchasablePack { }

    public Collectables.CollectableType collectableType;

    public int quantity;

    /// <summary>
    /// Set by a purchase; nothing in these scripts buys.
    /// </summary>
    public bool isBought;
}
