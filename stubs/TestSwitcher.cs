// Stand-in for the traffic system's TestSwitcher, which TrafficITSZoneActivation puts on the Traffic
// Detector: no members, since nothing calls any.
using UnityEngine;

public class TestSwitcher : MonoBehaviour
{
}
