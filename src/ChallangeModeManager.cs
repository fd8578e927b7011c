/*
 * A component that only holds one AIContoller reference, which Scene never assigns.
 */
using UnityEngine;

public class ChallangeModeManager : MonoBehaviour
{
    public AIContoller _aiContollerCity;
}
