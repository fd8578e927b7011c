/*
 * Reads and writes saved progress and offer flags through ObscuredPrefs with one fixed key per
 * value. Every key constant is private except KEY_OLD_PICKED_COLLECTABLES. The numeric and flag
 * getters fall back to 0 or false when nothing is stored. Collectable picks travel as one string:
 * SetCollectablesStatus writes it, and GetCollectablesStatus parses it back with ParseIds, the
 * same helper that reads the older comma-only list.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The saved settings and progress, all kept through ObscuredPrefs.
/// </summary>
public static class SettingsManager
{
    private const string KEY_METERS_DROVE = "keyMetersDrove";
    /// <summary>
    /// The caller's key is appended to this prefix, so the key "Car1" is stored as
    /// "keyDistanceDrove_Car1" and each such key keeps its own total.
    /// </summary>
    private const string KEY_DISTANCE_DROVE = "keyDistanceDrove_";
    private const string KEY_COLLECTABLES = "keyCollectablesStatus";
    public const string KEY_OLD_PICKED_COLLECTABLES = "keyPickedCollectables";
    private const string KEY_REMOVE_ADS_OFFER = "keyRemoveAdsOffer";
    private const string KEY_FIRST_REMOVE_ADS_OFFER = "keyFirstRemoveAdsOffer";
    private const string KEY_SECOND_REMOVE_ADS_OFFER = "keySecondRemoveAdsOffer";

    public static int GetMetersDrove()
    {
        return ObscuredPrefs.GetInt(KEY_METERS_DROVE, 0);
    }

    public static void SetMetersDrove(int meters)
    {
        ObscuredPrefs.SetInt(KEY_METERS_DROVE, meters);
    }

    public static int GetDistanceDrove(string key)
    {
        return ObscuredPrefs.GetInt(KEY_DISTANCE_DROVE + key, 0);
    }

    public static void SetDistanceDrove(string key, int meters)
    {
        ObscuredPrefs.SetInt(KEY_DISTANCE_DROVE + key, meters);
    }

    /// <summary>
    /// The picked ids of each type, stored whole as "Type:id,id;Type:id".
    /// </summary>
    public static Dictionary<Collectables.CollectableType, List<int>> GetCollectablesStatus()
    {
        var status = new Dictionary<Collectables.CollectableType, List<int>>();
        // RemoveEmptyEntries turns an empty stored string into an empty dictionary and ignores a
        // trailing ';'.
        foreach (string entry in ObscuredPrefs.GetString(KEY_COLLECTABLES).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] typeAndIds = entry.Split(':');
            // This expects the enum name that SetCollectablesStatus writes. An unknown name throws
            // ArgumentException, and an entry without ':' throws at typeAndIds[1].
            var type = (Collectables.CollectableType)Enum.Parse(typeof(Collectables.CollectableType), typeAndIds[0]);
            // Add throws if the string names one type twice. SetCollectablesStatus writes each key
            // once, so its own output always reads back.
            status.Add(type, new List<int>(ParseIds(typeAndIds[1])));
        }
        return status;
    }

    public static void SetCollectablesStatus(Dictionary<Collectables.CollectableType, List<int>> status)
    {
        var entries = new List<string>();
        foreach (var entry in status)
        {
            // For example, Baylon: [1, 2] with Raptor: [] gives "Baylon:1,2;Raptor:". The empty
            // part reads back as an empty list because ParseIds drops empty entries.
            entries.Add(entry.Key + ":" + string.Join(",", entry.Value));
        }
        ObscuredPrefs.SetString(KEY_COLLECTABLES, string.Join(";", entries));
    }

    /// <summary>
    /// The picked coin ids of the old format, a comma-separated list; empty when there are none.
    /// </summary>
    public static int[] GetPickedCollectablesIdArray()
    {
        return ParseIds(ObscuredPrefs.GetString(KEY_OLD_PICKED_COLLECTABLES));
    }

    public static void DeleteOldCollectables()
    {
        ObscuredPrefs.DeleteKey(KEY_OLD_PICKED_COLLECTABLES);
    }

    /// <summary>
    /// Each offer flag reads false until its setter has stored true.
    /// </summary>
    public static bool IsRemoveAdsOffer()
    {
        return ObscuredPrefs.GetBool(KEY_REMOVE_ADS_OFFER);
    }

    public static void SetRemoveAdsOffer(bool showing)
    {
        ObscuredPrefs.SetBool(KEY_REMOVE_ADS_OFFER, showing);
    }

    public static bool IsFirstRemoveAdsOffer()
    {
        return ObscuredPrefs.GetBool(KEY_FIRST_REMOVE_ADS_OFFER);
    }

    public static void SetFirstRemoveAdsOffer(bool done)
    {
        ObscuredPrefs.SetBool(KEY_FIRST_REMOVE_ADS_OFFER, done);
    }

    public static bool IsSecondRemoveAdsOffer()
    {
        return ObscuredPrefs.GetBool(KEY_SECOND_REMOVE_ADS_OFFER);
    }

    public static void SetSecondRemoveAdsOffer(bool done)
    {
        ObscuredPrefs.SetBool(KEY_SECOND_REMOVE_ADS_OFFER, done);
    }

    private static int[] ParseIds(string ids)
    {
        // Empty input gives an empty array and "1,,3" gives [1, 3], but a non-numeric id makes
        // int.Parse throw FormatException.
        return Array.ConvertAll(ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), int.Parse);
    }
}
