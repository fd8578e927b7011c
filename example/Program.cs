/*
 * Every part shares state through the Scene object's fields and through MySingleton<Manager>, so
 * Load has to come first. Before it every object is inactive, and no component has had Awake,
 * OnEnable or Start.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the host's part: loads the scene, drives the player's car, quits, and prints what the scripts did.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var scene = new Scene();
        scene.Load();
        scene.zoneTraffic.CreateTraffic();
        // GameObject.Find matches only active objects by exact name. Copies are named with
        // "(Clone)" appended, so this looks for the spawned copy, never the prefab kept under the
        // inactive Prefabs container.
        Console.WriteLine("Zone traffic: spawner " + (GameObject.Find("TS Traffic Spawner(Clone)") != null) + ", detector " + (GameObject.Find("Traffic Detector") != null));
        scene.zoneTraffic.DeleteTraffic();

        // The car's controller reports what it drove each frame: 0.4 m, 3000 frames.
        for (int frame = 0; frame < 3000; frame++)
        {
            // Engine.Frame follows each report, so Update runs between reports. In all that makes
            // 3000 × 0.4 = 1200 m.
            scene.stats.IncrementMetersDrove(0.4f);
            Engine.Frame();
        }
        scene.stats.ChekPlayedDays(DateTime.Now, DateTime.Now.AddDays(-1));
        // Turning the screen off and on sends OnDisable and then OnEnable to its components.
        // Whatever it does when enabled therefore runs again, after the distance has been added.
        scene.statsScreen.gameObject.SetActive(false);
        scene.statsScreen.gameObject.SetActive(true);

        Console.WriteLine("Stats screen: " + scene.statsScreen.lbDistanceDriven.text);
        StatsManager stats = scene.stats;
        Console.WriteLine($"Distance: {stats.metersDrove} m, this car {stats.GetDistanceDrove()} m, milestone {stats.GetDistanceMilestone()} km, offer count {stats.GetDistanceOffer()} m");
        Console.WriteLine($"Baylon coins remaining: {stats.GetCollectablesRemaining(Collectables.CollectableType.Baylon)}, challenges completed: {stats.GetCompleteChallenges()}, unlocked cars: {stats.GetUnlockedCars()}, played days: {stats.GetNumPlayedDays()}, car packs: {stats.GetNumPacksBought()}");
        foreach (Transform car in scene.manager.gameLogic.carsParent.transform)
        {
            // Reading material gives this renderer its own copy of its material, so the colour
            // printed belongs to this car and any later change leaves the other renderers alone.
            Console.WriteLine($"Traffic car {car.gameObject.name}: {car.GetComponent<PaintCar>().carRenderer[0].material.GetColor("_Color")}");
        }
        Console.WriteLine("Google Play: " + GooglePlayConnection.state);
        Engine.Quit();
    }
}
