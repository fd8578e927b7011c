/*
 * These tests cover traffic. Traffic mode clones cars under the game logic's cars parent and
 * paints each one from its colour group. A challenge in progress hides the traffic, and the
 * no-traffic mode spawns no cars. Disabling the traffic instance hides and destroys the cars
 * unless the Manager has already been destroyed. Zone traffic puts a detector under the current
 * car and creates a spawner, and deleting the traffic removes both. Flags and modes are set on the
 * manager before Load, because they decide what loading spawns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrafficTests : SceneTest
{
    GameObject CarsParent => scene.manager.gameLogic.carsParent;

    [Fact]
    public void TrafficModeSpawnsCarsPaintedInTheirGroupsColours()
    {
        scene.Load();

        GameLogic gameLogic = scene.manager.gameLogic;
        // Load must wire the scene's traffic instance and AI controller into the game logic and
        // the challenge manager.
        Assert.Same(scene.instanceTraffic, gameLogic.instanceTraffic);
        Assert.Same(scene.aiContoller, scene.manager.challangeModeManager._aiContollerCity);
        Assert.True(gameLogic.trafficModeInstantiater.activeInHierarchy);
        Assert.True(CarsParent.activeInHierarchy);
        Transform[] cars = CarsParent.transform.Cast<Transform>().ToArray();
        Assert.Equal(new[] { "Taxi(Clone)", "Pickup(Clone)" }, cars.Select(car => car.gameObject.name));
        CarsColors carsColors = scene.aiContoller.GetComponent<CarsColors>();
        foreach (Transform car in cars)
        {
            PaintCar paintCar = car.GetComponent<PaintCar>();
            // The colour array is chosen by the car's paint group, so each car is checked only
            // against its own group.
            Color[] group = paintCar.paintGroup == PaintCar.PaintGroup.paintGroup1 ? carsColors.colorGroup1 : carsColors.colorGroup2;
            Material[] materials = paintCar.carRenderer.Select(renderer => renderer.sharedMaterial).ToArray();
            Assert.All(paintCar.carRenderer, renderer => Assert.Same(car, renderer.transform.parent));
            // Equal counts mean no two renderers of a car share a material, so each renderer got
            // its own painted copy.
            Assert.Equal(materials.Length, materials.Distinct().Count());
            Assert.All(materials, material => Assert.Contains(material.GetColor("_Color"), group));
        }
        // The shared material keeps its white colour, showing that painting did not write into it.
        Assert.Equal(new Color(1f, 1f, 1f), scene.sharedPaint.GetColor("_Color"));
    }

    [Fact]
    public void AChallengeInProgressHidesTheTraffic()
    {
        // Set before Load because the hiding is expected to happen while the scene loads.
        scene.manager.gameLogic.challangeInProgress = true;
        scene.Load();

        Assert.False(scene.instanceTraffic.trafficPrefab.activeInHierarchy);
        Assert.False(CarsParent.activeInHierarchy);
    }

    [Fact]
    public void TheModeWithoutTrafficSpawnsNothing()
    {
        scene.manager.gameMode = Manager.GameMode.NoTraffic;
        scene.Load();

        Assert.Empty(CarsParent.transform);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DisablingHidesAndDestroysTheCarsUnlessTheManagerIsGone(bool managerGone)
    {
        scene.Load();
        if (managerGone)
        {
            // As at shutdown: the stats, which save through the Manager, go before it.
            Object.Destroy(scene.stats.gameObject);
            Object.Destroy(scene.manager.gameObject);
        }

        scene.instanceTraffic.gameObject.SetActive(false);

        // With the Manager gone, disabling leaves the prefab and the parent active and both cars
        // in place; otherwise both are hidden and the cars are destroyed.
        Assert.Equal(managerGone, scene.instanceTraffic.trafficPrefab.activeInHierarchy);
        Assert.Equal(managerGone, CarsParent.activeInHierarchy);
        Assert.Equal(managerGone ? 2 : 0, CarsParent.transform.Cast<Transform>().Count());
    }

    [Fact]
    public void ZoneTrafficPutsADetectorAndASpawnerAndDeleteRemovesThem()
    {
        scene.Load();
        Transform currentCar = scene.manager.gameLogic.currentCar;
        // A stray container is created beforehand, and the test expects CreateTraffic to remove
        // it.
        new GameObject("TrafficCarsContainer");

        scene.zoneTraffic.CreateTraffic();
        scene.zoneTraffic.CreateTraffic();

        Assert.Null(GameObject.Find("TrafficCarsContainer"));
        // Calling CreateTraffic twice must still leave exactly one detector under the car, placed
        // at its origin.
        Transform detector = Assert.Single(currentCar.Cast<Transform>());
        Assert.Equal("Traffic Detector", detector.gameObject.name);
        Assert.NotNull(detector.GetComponent<TestSwitcher>());
        Assert.Equal(Vector3.zero, detector.localPosition);
        Assert.NotNull(GameObject.Find("TS Traffic Spawner(Clone)"));

        // The container is created again so that the test can check DeleteTraffic removes it as
        // well as the detector and the spawner.
        new GameObject("TrafficCarsContainer");
        scene.zoneTraffic.DeleteTraffic();

        Assert.Empty(currentCar);
        Assert.Null(GameObject.Find("TS Traffic Spawner(Clone)"));
        Assert.Null(GameObject.Find("TrafficCarsContainer"));
    }
}
