/*
 * Shows the total distance driven. On Start and on every enable, it first saves the stats to
 * PlayerPrefs, then writes their meters-driven count into the label in the current units.
 */
using System;
using UnityEngine;

public class StatsLogicOverall : MonoBehaviour
{
    public const float UPDATEOVERALLSTATS_TIME_REPEATING = 1f;

    public UILabel lbDistanceDriven;

    void Start() {
        UpdateOverallStats();
    }

    void OnEnable() {
        UpdateOverallStats();
    }

    private void UpdateOverallStats() {
        MySingleton<Manager>.Instance.stats.SaveDataIntoPlayerPrefs();
        var stats = MySingleton<Manager>.Instance.stats;
        lbDistanceDriven.text = Converter.MetersToCurrentUnits(stats.metersDrove, true, false);

    }
}
