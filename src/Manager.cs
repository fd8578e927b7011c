using UnityEngine;

/// <summary>
/// The game's hub: the mode being played and the managers that the scripts reach through it.
/// </summary>
public class Manager : MonoBehaviour
{
    public enum GameMode { NoTraffic = 0, Traffic }

    public enum SelectedGame { Taxicity = 0, ExtremeSUVDriving }

    public GameMode gameMode;

    public SelectedGame selectedGame;

    public bool isChallangeAvailable;

    public int indexCurrentCar;

    public InfoCar[] carsInfoPrefabs;

    public GameLogic gameLogic;

    public ChallangeModeManager challangeModeManager;

    public AdsManager ads;

    public StatsManager stats;
}
