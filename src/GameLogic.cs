/*
 * A holder of scene references and one flag, reached through Manager.gameLogic, with no behaviour.
 */
using UnityEngine;

public class GameLogic : MonoBehaviour
{
    public InstanceTraffic instanceTraffic;

    public GameObject trafficModeInstantiater;

    public GameObject carsParent;

    public bool challangeInProgress;

    public Transform currentCar;
}
