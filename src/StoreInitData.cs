using UnityEngine;

/// <summary>
/// This class is for init data of the store to show one pack concreate, or show the pause bg to store etc. It work as a trigger to know where the store call is running
/// Pause buttom or every buy.
/// </summary>
public class StoreInitData : MonoBehaviour
{
	/// <summary>
	/// Store opening settings are set by the caller before the store scene is loaded and read when
	/// it opens.
	/// </summary>
	public InfoCar.PurchasablePack packID;

	public InfoPack pack;

    public bool packStoreFromPause;

    /// <summary>
    /// -1 is the default value.
    /// </summary>
    public int storeFlag = -1;

    public bool InfoStore;

    public string textInfo;

    public string titleInfo;

    public int lastSceneLoaded;

    public bool storeAlreadyLoaded;

    public bool storeFromCarPacks;

    public bool storeDailyRewards;
}
