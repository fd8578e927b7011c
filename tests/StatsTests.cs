/*
 * These tests cover the stats manager: distance counting, how totals are saved to prefs on pause
 * or disable and read back on enable, the stats screen, remove-ads offers tied to distance,
 * migration of old collectable records, challenge counts, bought cars, played days and car packs.
 * Most tests seed prefs through SettingsManager or ObscuredPrefs before Load, so the manager reads
 * those values when the scene starts. Later assertions then compare the in-memory state with what
 * was written back.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class StatsTests : SceneTest
{
    StatsManager Stats => scene.stats;

    /// <summary>
    /// Uses steps under one metre to check that fractions add up and are not dropped: 1250 steps of
    /// 0.4 give 500 m, and 5 steps give 2 m.
    /// </summary>
    void Drive(int steps)
    {
        for (int i = 0; i < steps; i++) Stats.IncrementMetersDrove(0.4f);
    }

    [Fact]
    public void DistanceIsCountedInSmallStepsSavedAndReadBack()
    {
        SettingsManager.SetMetersDrove(10000);
        SettingsManager.SetDistanceDrove("1", 3000);
        scene.Load();

        Drive(1250);
        // 10000 seeded plus 500 driven gives 10500 in total, and car "1" goes from 3000 to 3500.
        Assert.Equal(10500, Stats.metersDrove);
        Assert.Equal(3500, Stats.GetDistanceDrove());
        Assert.Equal(10, Stats.GetDistanceMilestone());

        // Pausing must save the running total, so the saved value matches the 10500 in memory.
        Stats.gameObject.SendMessage("OnApplicationPause");
        Assert.Equal(10500, SettingsManager.GetMetersDrove());
        Drive(5);
        Stats.gameObject.SetActive(false);
        // The 2 m driven after the pause reach prefs only through disabling: 10502 in total and
        // 3502 for car "1".
        Assert.Equal(10502, SettingsManager.GetMetersDrove());
        Assert.Equal(3502, SettingsManager.GetDistanceDrove("1"));
        // The offer distance was not seeded, so it holds only the 502 m driven since load.
        Assert.Equal(502, SettingsManager.GetDistanceDrove("keyDistanceOffer"));

        // The in-memory total is zeroed so that the 10502 seen after re-enabling must come from
        // prefs.
        Stats.metersDrove = 0;
        Stats.gameObject.SetActive(true);
        Assert.Equal(10502, Stats.metersDrove);
    }

    [Fact]
    public void TheStatsScreenSavesThenShowsTheDistance()
    {
        SettingsManager.SetMetersDrove(2500);
        scene.Load();
        // 2500 m shows as whole kilometres, giving "2 km"; after adding 1000 m, 3500 shows as "3
        // km".
        Assert.Equal("2 km", scene.statsScreen.lbDistanceDriven.text);

        Stats.IncrementMetersDrove(1000f);
        // Turning the screen off and on saves the total and shows it again, so the prefs hold
        // 3500.
        scene.statsScreen.gameObject.SetActive(false);
        scene.statsScreen.gameObject.SetActive(true);

        Assert.Equal("3 km", scene.statsScreen.lbDistanceDriven.text);
        Assert.Equal(3500, SettingsManager.GetMetersDrove());
    }

    [Fact]
    public void OffersComePast50KmThen20KmMore()
    {
        SettingsManager.SetMetersDrove(40000);
        SettingsManager.SetDistanceDrove("keyDistanceOffer", 8000);
        scene.Load();

        // The offer distance goes from 8000 to 50000, which brings the first offer; disabled ads
        // make the getter return 0.
        Stats.IncrementMetersDrove(42000f);
        Assert.Equal(50000, Stats.GetDistanceOffer());
        scene.manager.ads.disabledAds = true;
        Assert.Equal(0, Stats.GetDistanceOffer());
        scene.manager.ads.disabledAds = false;

        // The next increment consumes the offer, so the getter returns 0 and sets the first-offer
        // and pending-offer flags. Further driving brings nothing while the offer is pending.
        Stats.IncrementMetersDrove(1f);
        Assert.Equal(0, Stats.GetDistanceOffer());
        Assert.True(SettingsManager.IsFirstRemoveAdsOffer());
        Assert.True(SettingsManager.IsRemoveAdsOffer());
        Stats.IncrementMetersDrove(5000f);
        Assert.Equal(0, Stats.GetDistanceOffer());

        // Clearing the pending offer lets the second threshold, 20000, be reached. It is consumed
        // by the next increment, which sets the second-offer flag.
        SettingsManager.SetRemoveAdsOffer(false);
        Stats.IncrementMetersDrove(12000f);
        Assert.Equal(20000, Stats.GetDistanceOffer());
        Assert.False(SettingsManager.IsSecondRemoveAdsOffer());
        Stats.IncrementMetersDrove(1f);
        Assert.Equal(0, Stats.GetDistanceOffer());
        Assert.True(SettingsManager.IsSecondRemoveAdsOffer());
        Assert.True(SettingsManager.IsRemoveAdsOffer());
    }

    [Fact]
    public void OldTaxicityCoinsMoveToBaylonAndCountForCarsAndLevel()
    {
        // The old comma-separated ids "1,2" must become the Baylon list, and the old key must be
        // left empty.
        ObscuredPrefs.SetString(SettingsManager.KEY_OLD_PICKED_COLLECTABLES, "1,2");
        scene.Load();

        Assert.Equal(new[] { 1, 2 }, SettingsManager.GetCollectablesStatus()[Collectables.CollectableType.Baylon]);
        Assert.Empty(SettingsManager.GetPickedCollectablesIdArray());
        InfoCar[] cars = scene.manager.carsInfoPrefabs;
        Assert.True(Stats.AllCollectedForThisCar(cars[0]));
        Assert.False(Stats.AllCollectedForThisCar(cars[1]));
        // cars[0] counts as complete on the moved ids, while cars[1] still lacks one.
        Assert.Equal(1, Stats.GetCollectablesRemainingForThisCar(cars[1]));
        Assert.Equal(0, Stats.GetCollectablesRemaining(Collectables.CollectableType.Baylon));
    }

    [Fact]
    public void OldSuvCollectablesMoveOnce()
    {
        SettingsManager.SetCollectablesStatus(new Dictionary<Collectables.CollectableType, List<int>> {
            { Collectables.CollectableType.Rubito, new List<int> { 1 } },
            { Collectables.CollectableType.Raptor, new List<int> { 2, 3 } } });
        // In the SUV game, Raptor ids move to Traptor and Rubito ids stay where they are.
        scene.manager.selectedGame = Manager.SelectedGame.ExtremeSUVDriving;
        scene.Load();

        Assert.Equal(new[] { 1 }, Stats.collectablesCounter[Collectables.CollectableType.Rubito]);
        Assert.Equal(new[] { 2, 3 }, Stats.collectablesCounter[Collectables.CollectableType.Traptor]);

        // After re-enabling with a fresh Raptor-only status, the keys stay just Raptor, so the
        // move does not run a second time.
        SettingsManager.SetCollectablesStatus(new Dictionary<Collectables.CollectableType, List<int>> {
            { Collectables.CollectableType.Raptor, new List<int> { 4 } } });
        Stats.gameObject.SetActive(false);
        Stats.gameObject.SetActive(true);
        Assert.Equal(new[] { Collectables.CollectableType.Raptor }, Stats.collectablesCounter.Keys);
    }

    [Fact]
    public void ChallengesCountFromTheSavedBests()
    {
        scene.Load();
        // The bests are written after Load, so the counts are read from prefs at call time. Four
        // trials, three radars and four crashables give 11; the fourth radar at 271 makes 12 and
        // completes every group.
        for (int i = 1; i <= 4; i++)
        {
            ObscuredPrefs.SetFloat(StatsManager.TRIAL_CHALLENGE_NAMEBASE_KEY + i, 30f);
            if (i < 4) ObscuredPrefs.SetFloat(StatsManager.RADAR_CHALLENGE_NAMEBASE_KEY + i, 90f);
            ObscuredPrefs.SetInt(StatsManager.CRASHABLES_CHALLENGE_NAMEBASE_KEY + i, CrashableChallangeManager.CRASHABLE_MINIMUM_SCORE);
        }

        Assert.Equal(11, Stats.GetCompleteChallenges());
        Assert.True(Stats.AllTrialsCompleted);
        Assert.False(Stats.AllRadarsCompleted);
        Assert.True(Stats.AllCrasheablesCompleted);
        Assert.False(Stats.AllChallengesCompleted);

        ObscuredPrefs.SetFloat(StatsManager.RADAR_CHALLENGE_NAMEBASE_KEY + 4, 90f);
        Assert.Equal(12, Stats.GetCompleteChallenges());
        Assert.True(Stats.AllChallengesCompleted);
    }

    [Fact]
    public void UnlockedCarsAreTheBoughtOnes()
    {
        scene.Load();
        scene.manager.carsInfoPrefabs[1].isBought = true;
        // Only cars[1] is marked bought, and the expected count is 1.
        Assert.Equal(1, Stats.GetUnlockedCars());
    }

    [Fact]
    public void ANewDateCountsAPlayedDay()
    {
        scene.Load();
        Stats.ChekPlayedDays(new DateTime(2026, 12, 13), new DateTime(2026, 12, 13, 8, 0, 0));
        // Two calls with the same first date must add up to a single played day.
        Stats.ChekPlayedDays(new DateTime(2026, 12, 13), new DateTime(2025, 12, 13));
        Assert.Equal(1, Stats.GetNumPlayedDays());
    }

    [Fact]
    public void CarPacksBoughtAreCounted()
    {
        scene.Load();
        Stats.AddCarPackBought();
        Stats.AddCarPackBought();
        // Each call adds one pack, so two calls give 2.
        Assert.Equal(2, Stats.GetNumPacksBought());
    }
}
