/*
 * Keeps a player's lifetime stats and persists them through SettingsManager and ObscuredPrefs. On
 * enable it loads meters driven and collectables (migrating older collectable saves once) and
 * snapshots the starting distances. On pause and disable it writes meters, the current car's
 * distance and the ad-offer distance back. The distance getters combine the live metersDrove with
 * those snapshots. Other methods count completed challenges, bought cars, played days and bought
 * packs from saved keys.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// This class stores all the data of the stats of a game.
/// </summary>
public class StatsManager : MonoBehaviour {

    private const float TIME_FOR_SAVE_STATS = 5f;
    /// <summary>
    /// Set once the old SUV collectables have been copied, so that migration in InitCollectables
    /// runs only on the first load.
    /// </summary>
    private const string OLD_SUV_COLLECTABLES_FLAG = "oldSuvCollectablesFlag";
    /// <summary>
    /// Key under which the distance counted toward the remove-ads offer is saved, through the same
    /// setter used for per-car distances.
    /// </summary>
    private const string KEY_DIST_OFFER = "keyDistanceOffer";
    private bool AllTrialChallengesCompleted;
    private bool AllRadarChallengesCompleted;
    private bool AllCrashChallengesCompleted;
    private bool AllChallengesComplete;

    /// <summary>
    /// Each challenge kind has this many saved best-result keys, with suffixes 1 to 4 added to the
    /// matching name base below.
    /// </summary>
    public const int TOTAL_TRIAL_CHALLENGES = 4;
    public const int TOTAL_RADAR_CHALLENGES = 4;
    public const int TOTAL_CRASH_CHALLENGES = 4;

    public const string TRIAL_CHALLENGE_NAMEBASE_KEY = "chgBest_Trial__2Game_Trial_0";
    public const string RADAR_CHALLENGE_NAMEBASE_KEY = "chgBest_Radar__2Game_Radar_0";
    public const string CRASHABLES_CHALLENGE_NAMEBASE_KEY = "chgBest_Crashable__2Game_Crashable_0";

    public bool AllTrialsCompleted { get { return AllTrialChallengesCompleted; } }
    public bool AllRadarsCompleted { get { return AllRadarChallengesCompleted; } }
    public bool AllCrasheablesCompleted { get { return AllCrashChallengesCompleted; } }
    public bool AllChallengesCompleted { get { return AllChallengesComplete; } }


    public int metersDrove;
    public int carId;
    /// <summary>
    /// The three starting values hold the saved figures at enable time. metersDrove minus
    /// startingTotalDistance gives the meters driven since then.
    /// </summary>
    public int startingTotalDistance;
    public int startingIdDistance;
    public int startingOfferDistance;
    /// <summary>
    /// Baseline for the second offer. It starts equal to startingTotalDistance and is moved to
    /// metersDrove when the first offer fires or while an offer is pending.
    /// </summary>
    private int startingTotalDistanceAux;
    /// <summary>
    /// Fractional meters carried between IncrementMetersDrove calls. Rounding keeps this between
    /// -0.5 and 0.5.
    /// </summary>
    private float metersRemainder;

    /// <summary>
    /// Per collectable type, the ids already picked. InitCollectables replaces this dictionary with
    /// the saved status.
    /// </summary>
    [HideInInspector]
    public Dictionary<Collectables.CollectableType, List<int>> collectablesCounter;
    /// <summary>
    /// Per type, the full list of collectable ids. It starts empty here and is read only when no
    /// car info is passed.
    /// </summary>
    [HideInInspector]
    public Dictionary<Collectables.CollectableType, List<int>> maxCollectables;
    
    //legacy
    public Dictionary<Collectables.CollectableType, List<int>> collectablesOldSUV;

    /// <summary>
    /// Sum of completed challenges from the last RefreshChallengesCompleted call.
    /// </summary>
    private int completeChallenges;

    /// <summary>
    /// The car index is read once here, so the per-car distance key refers to the car current when
    /// this component woke.
    /// </summary>
    void Awake() {
        carId = MySingleton<Manager>.Instance.indexCurrentCar;
        
        collectablesCounter = new Dictionary<Collectables.CollectableType, List<int>>();

        maxCollectables = new Dictionary<Collectables.CollectableType, List<int>>();
    }

	/// <summary>
	/// Both steps read the same saved meters, so right after enable GetDistanceDrove equals the
	/// saved distance for this car.
	/// </summary>
	void OnEnable () {
        //Parse PlayerPrefs and save the info in somewhere in this class (let be saveInfo in this class)
        UpdateDataFromPlayerPrefs();
        DistanceInitData();
 	}

    void OnApplicationPause() {
        SaveDataIntoPlayerPrefs();
    }

    void OnDisable() {
        // Stops any save scheduled by name through Invoke, then writes one final time.
        CancelInvoke("SaveDataIntoPlayerPrefs");
        SaveDataIntoPlayerPrefs();
    }

    private void UpdateDataFromPlayerPrefs() {
        metersDrove = SettingsManager.GetMetersDrove();
		InitCollectables();
    }

    /// <summary>
    /// GetDistanceOffer can set the offer flags while computing its value, so a save can itself
    /// trigger a remove-ads offer.
    /// </summary>
    public void SaveDataIntoPlayerPrefs() {
        SettingsManager.SetMetersDrove(metersDrove);
        SettingsManager.SetDistanceDrove(carId.ToString(), GetDistanceDrove());
        SettingsManager.SetDistanceDrove(KEY_DIST_OFFER, GetDistanceOffer());

    }

    private void InitCollectables() {
        var selectedGame = MySingleton<Manager>.Instance.selectedGame;

        // For Taxicity, a non-empty older array of picked ids is stored as the Baylon list, and
        // DeleteOldCollectables is called afterwards.
        if (selectedGame == Manager.SelectedGame.Taxicity)
        {
            //vieja, para compatibilidad
            int[] coinsPicked = SettingsManager.GetPickedCollectablesIdArray();


            if (coinsPicked.Length > 0)
            {
                List<int> coinList = new List<int>();

                foreach (int coin in coinsPicked)
                {
                    coinList.Add(coin);
                }

                // Dictionary.Add throws if collectablesCounter already holds a Baylon entry.
                collectablesCounter.Add(Collectables.CollectableType.Baylon, coinList);
                SettingsManager.SetCollectablesStatus(collectablesCounter);
                SettingsManager.DeleteOldCollectables();

            }
        }

        // For ExtremeSUVDriving, the saved Rubito list is copied as is and the saved Raptor list
        // goes under Traptor. Then the result is written back and the flag is set.
        if (selectedGame == Manager.SelectedGame.ExtremeSUVDriving) {
            collectablesOldSUV = SettingsManager.GetCollectablesStatus();

            if (!ObscuredPrefs.HasKey(OLD_SUV_COLLECTABLES_FLAG)) {
                
                if (collectablesOldSUV.ContainsKey(Collectables.CollectableType.Rubito))
                {
                    List<int> rubitoList = collectablesOldSUV[Collectables.CollectableType.Rubito];
                    // A new list is built so the migrated entry does not share the list object
                    // read from storage.
                    List<int> rubitoListCopy = new List<int>();

                    foreach (int coin in rubitoList)
                    {
                        rubitoListCopy.Add(coin);
                    }

                    collectablesCounter.Add(Collectables.CollectableType.Rubito, rubitoListCopy);
                }

                if (collectablesOldSUV.ContainsKey(Collectables.CollectableType.Raptor))
                {
                    List<int> raptorList = collectablesOldSUV[Collectables.CollectableType.Raptor];
                    List<int> raptorListCopy = new List<int>();

                    foreach (int coin in raptorList)
                    {
                        raptorListCopy.Add(coin);
                    }

                    collectablesCounter.Add(Collectables.CollectableType.Traptor, raptorListCopy);
                }

                SettingsManager.SetCollectablesStatus(collectablesCounter);

                ObscuredPrefs.SetBool(OLD_SUV_COLLECTABLES_FLAG, true);
            }
        }

        // Whichever branch ran, the counter is reloaded from storage.
        collectablesCounter = SettingsManager.GetCollectablesStatus();
        
    }

    public void IncrementMetersDrove(float deltaMeters)
    {
        
        // What rounding leaves over is kept for the next step, so small steps frame by frame add up.
        metersRemainder += deltaMeters;
        // Example: steps of 0.3 give 0.3 (rounds to 0), then 0.6 (rounds to 1, leaving -0.4), then
        // -0.1 (rounds to 0). After 0.9 m, metersDrove has grown by 1.
        int wholeMeters = UnityEngine.Mathf.RoundToInt(metersRemainder);
        metersRemainder -= wholeMeters;
        metersDrove += wholeMeters;

    }

    public bool AllCollectedForThisCar(InfoCar infoCar) {
        return AllCollected(infoCar.collectableType, infoCar);        
    }

    /// <summary>
    /// True only when the picked count equals the expected total exactly, for example 10 of 10. A
    /// type with no picked entry gives false. With no car info, a type missing from maxCollectables
    /// throws KeyNotFoundException.
    /// </summary>
    private bool AllCollected(Collectables.CollectableType collectableType, InfoCar infoCar = null) {

        if (collectablesCounter.ContainsKey(collectableType))
        {

            int collectablesPicked = collectablesCounter[collectableType].Count;

            int collectableCount = -1;

            if (infoCar == null)
            {
                collectableCount = maxCollectables[collectableType].Count;
            }
            else {
                collectableCount = infoCar.quantity;
            }



            return collectablesPicked == collectableCount;

        }
        else {
            return false;
        }

    }

    public int GetCollectablesRemainingForThisCar(InfoCar infoCar)
    {

        return GetCollectablesRemaining(infoCar.collectableType, infoCar);
    }

    /// <summary>
    /// The picked count defaults to 0 for a type not yet seen. The result is negative when more are
    /// picked than the total. Example: quantity 12 with 5 picked returns 7.
    /// </summary>
    public int GetCollectablesRemaining(Collectables.CollectableType collectableType, InfoCar infoCar = null)
    {
        int collectablesPicked = 0;
        if (collectablesCounter.ContainsKey(collectableType))
        {
            collectablesPicked = collectablesCounter[collectableType].Count;
        }
        
        if (infoCar == null)
        {
            int collectableCount = maxCollectables[collectableType].Count;

            return collectableCount - collectablesPicked;

        }
        else
        {
            return infoCar.quantity - collectablesPicked;
        }
    }


    // LOGICA DE OFERTA POR DISTANCIA RECORRIDA

    public void DistanceInitData()
    {
        // Later getters add this session's meters (metersDrove minus startingTotalDistance) to the
        // saved per-car or offer distance.
        startingTotalDistance = SettingsManager.GetMetersDrove();
        startingIdDistance = SettingsManager.GetDistanceDrove(carId.ToString());
        startingOfferDistance = SettingsManager.GetDistanceDrove(KEY_DIST_OFFER);
        startingTotalDistanceAux = startingTotalDistance;

    }

    public int GetDistanceDrove()
    {
        // Example: saved total 40000, saved for this car 3000, metersDrove now 41200. The result
        // is 41200 - 40000 + 3000 = 4200.
        return metersDrove - startingTotalDistance + startingIdDistance;
    }


    /// <summary>
    /// Returns the highest threshold that lifetime meters strictly exceed, divided by 1000. For
    /// example, 5000 m returns 0, 5001 m returns 5, and anything above 1,000,000 m returns 1000.
    /// </summary>
    public int GetDistanceMilestone()
    {

        if (metersDrove > 1000000)
        {
            return 1000;
        }
        else if (metersDrove > 500000)
        {
            return 500;
        }
        else if (metersDrove > 250000)
        {
            return 250;
        }
        else if (metersDrove > 100000)
        {
            return 100;
        }

        else if (metersDrove > 50000)
        {
            return 50;
        }
        else if (metersDrove > 25000)
        {
            return 25;
        }
        else if (metersDrove > 10000)
        {
            return 10;
        }

        else if (metersDrove > 5000)
        {
            return 5;
        }
        return 0;

    }


    /// <summary>
    /// Returns the meters counted toward a remove-ads offer, or 0 when no count applies. Disabled
    /// ads or both offers already shown give 0. Crossing a threshold sets the offer flags.
    /// </summary>
    public int GetDistanceOffer()
    {
        if (MySingleton<Manager>.Instance.ads.disabledAds)
        {
            return 0;
        }
        else
        {
            if (SettingsManager.IsRemoveAdsOffer())
            {
                // While an offer is pending, each call moves the second-offer baseline to the
                // current meters, so the next count starts from the last such call.
                startingTotalDistanceAux = metersDrove;
                return 0;

            }
            else
            {
                if (SettingsManager.IsSecondRemoveAdsOffer() && SettingsManager.IsFirstRemoveAdsOffer()) {
                    return 0;
                }

                else if (!SettingsManager.IsFirstRemoveAdsOffer())
                {
                    // Example: saved offer distance 45000 plus 6000 this session gives 51000. That
                    // exceeds 50000, so the first-offer and pending flags are set and 0 is
                    // returned.
                    if (metersDrove - startingTotalDistance + startingOfferDistance > 50000)//50 kms
                    {
                        UnityEngine.Debug.Log("NOW FIRST OFFER");
                        startingTotalDistanceAux = metersDrove;
                        SettingsManager.SetFirstRemoveAdsOffer(true);
                        SettingsManager.SetRemoveAdsOffer(true);//show offer UI
                        return 0;
                    }
                    else
                    {
                        return metersDrove - startingTotalDistance + startingOfferDistance;
                    }
                    
                }
                else
                {
                    //second time, start count again
                    if (metersDrove - startingTotalDistanceAux + startingOfferDistance > 20000)//20 kms
                    {
                        UnityEngine.Debug.Log("NOW SECOND OFFER");
                        SettingsManager.SetSecondRemoveAdsOffer(true);
                        SettingsManager.SetRemoveAdsOffer(true);//show offer UI
                        return 0;
                    }
                    else
                    {
                        // Below 20000, this count runs from startingTotalDistanceAux plus the
                        // saved offer distance.
                        return metersDrove - startingTotalDistanceAux + startingOfferDistance;
                    }
                }
                
            }
        }
    }

    public void RefreshChallengesCompleted()
    {
        int trialCompletedChallenges = 0;
        int radarCompletedChallenges = 0;
        int crashCompletedChallenges = 0;

        // Keys run from suffix 1 to the TOTAL constant of their kind; a saved time or speed above
        // zero counts as done.
        for (int i = 1; i <= TOTAL_TRIAL_CHALLENGES; i++)
        {
            string nameKey = TRIAL_CHALLENGE_NAMEBASE_KEY + i;
            float time = ObscuredPrefs.GetFloat(nameKey);
            if (time > 0)
            {
                trialCompletedChallenges++;
            }
        }

        for (int i = 1; i <= TOTAL_RADAR_CHALLENGES; i++)
        {
            string nameKey = RADAR_CHALLENGE_NAMEBASE_KEY + i;
            float speed = ObscuredPrefs.GetFloat(nameKey);
            if (speed > 0)
            {
                radarCompletedChallenges++;
            }
        }

        for (int i = 1; i <= TOTAL_CRASH_CHALLENGES; i++)
        {
            string nameKey = CRASHABLES_CHALLENGE_NAMEBASE_KEY + i;
            int score = ObscuredPrefs.GetInt(nameKey);
            // A crash challenge counts only when its saved score reaches the manager's minimum,
            // not merely when it is above zero.
            if (score >= CrashableChallangeManager.CRASHABLE_MINIMUM_SCORE)
            {
                crashCompletedChallenges++;
            }
        }

        completeChallenges = trialCompletedChallenges + radarCompletedChallenges + crashCompletedChallenges;

        // These flags are only ever set to true, so once reached they stay true for the
        // component's lifetime.
        if (trialCompletedChallenges >= TOTAL_TRIAL_CHALLENGES)
        {
            AllTrialChallengesCompleted = true;
        }

        if (radarCompletedChallenges >= TOTAL_RADAR_CHALLENGES)
        {
            AllRadarChallengesCompleted = true;
        }

        if (crashCompletedChallenges >= TOTAL_CRASH_CHALLENGES)
        {
            AllCrashChallengesCompleted = true;
        }

        if (AllTrialChallengesCompleted && AllRadarChallengesCompleted && AllCrashChallengesCompleted)
        {
            AllChallengesComplete = true;
        }
    }


    /// <summary>
    /// Recomputes from the saved keys on every call. The total is at most 12, four per kind.
    /// </summary>
    public int GetCompleteChallenges()
    {
        RefreshChallengesCompleted();

        return completeChallenges;
    }


    /// <summary>
    /// Reads the manager's car list live each time and counts the entries marked as bought.
    /// </summary>
    public int GetUnlockedCars()
    {
        int unlockedCars = 0;
        foreach (var carInfo in MySingleton<Manager>.Instance.carsInfoPrefabs)
        {
            if (carInfo.isBought)
            {
                unlockedCars++;
            }
        }
        return unlockedCars;

    }


    /// <summary>
    /// Played days and packs bought live only in ObscuredPrefs under fixed keys, and both default
    /// to 0.
    /// </summary>
    public int GetNumPlayedDays()
    {

        return ObscuredPrefs.GetInt("KEY_PLAYED_DAYS", 0);

    }

    /// <summary>
    /// Only the date parts are compared, so time of day is ignored. For example, 23:59 and 00:01 on
    /// the next day count as a new day.
    /// </summary>
    public void ChekPlayedDays(DateTime currentDateTime, DateTime lastDateTime)
    {

        // The dates are compared whole, so the same day a year later counts too; two calls on a new
        // day add twice.
        if (currentDateTime.Date != lastDateTime.Date)
        {
            ObscuredPrefs.SetInt("KEY_PLAYED_DAYS", ObscuredPrefs.GetInt("KEY_PLAYED_DAYS", 0) + 1);
        }

    }


    public int GetNumPacksBought()
    {

        return ObscuredPrefs.GetInt("KEY_CAR_PACKS_BOUGHT", 0);
    }

    public void AddCarPackBought()
    {
        // Reads the saved count and writes it back plus one.
        ObscuredPrefs.SetInt("KEY_CAR_PACKS_BOUGHT", ObscuredPrefs.GetInt("KEY_CAR_PACKS_BOUGHT", 0) + 1);
    }

}
