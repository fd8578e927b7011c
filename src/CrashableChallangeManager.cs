using UnityEngine;

public class CrashableChallangeManager : MonoBehaviour
{
    /// <summary>
    /// The lowest crash-challenge score that counts as done, so an unplayed challenge does not count.
    /// </summary>
    public const int CRASHABLE_MINIMUM_SCORE = 1;
}
