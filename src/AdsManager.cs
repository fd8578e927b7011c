using UnityEngine;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// True only once ads are removed by a purchase; nothing in these scripts buys.
    /// </summary>
    public bool disabledAds;
}
