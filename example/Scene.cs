/*
 * Builds every object and assigns every field by hand under one root; Load then switches the root
 * on. Awake and OnEnable then reach the components in the order the objects were made, with each
 * object's components before its children. Prefabs sit under their own inactive container and
 * never run; only copies made by Instantiate do. Program drives the parts through the readonly
 * fields here, while the scripts reach the Manager through MySingleton, which only sees active
 * objects and so finds nothing before Load.
 */
using UnityEngine;

/// <summary>
/// The scene that Unity would load, built in code: every object under one root that stays inactive
/// until Load, so the fields are set before any Awake, as the inspector sets them.
/// </summary>
public class Scene
{
    public readonly GameObject root = Make("Scene", null);
    public readonly Manager manager;
    public readonly StatsManager stats;
    public readonly InstanceTraffic instanceTraffic;
    public readonly AIContoller aiContoller;
    public readonly Material sharedPaint = new Material("Car paint");
    public readonly TrafficITSZoneActivation zoneTraffic;
    public readonly StatsLogicOverall statsScreen;
    public readonly PlayServices playServices;

    public Scene()
    {
        // This has to come before every AddComponent below. AddComponent on an active object runs
        // Awake and OnEnable at once, before the lines that follow could assign the fields.
        root.SetActive(false);
        sharedPaint.SetColor("_Color", new Color(1f, 1f, 1f));
        GameObject managerObject = Make("Manager", root);
        manager = managerObject.AddComponent<Manager>();
        manager.gameMode = Manager.GameMode.Traffic;
        manager.isChallangeAvailable = true;
        manager.indexCurrentCar = 1;
        manager.gameLogic = managerObject.AddComponent<GameLogic>();
        manager.challangeModeManager = managerObject.AddComponent<ChallangeModeManager>();
        manager.ads = managerObject.AddComponent<AdsManager>();
        managerObject.AddComponent<ManagerServices>();
        managerObject.AddComponent<IOSService>();
        manager.stats = stats = Make("Stats", root).AddComponent<StatsManager>();

        GameObject prefabs = Make("Prefabs", root);
        // Because this container is itself inactive, it stays off when Load activates the root.
        // Prefab components therefore get no Awake or Start, and Find never returns a prefab.
        prefabs.SetActive(false);
        manager.carsInfoPrefabs = new[] { CarInfo("Car 0", 2, prefabs), CarInfo("Car 1", 3, prefabs) };
        manager.gameLogic.currentCar = Make("Player car", root).transform;
        manager.gameLogic.carsParent = Make("Traffic cars", root);
        // While this parent stays inactive, a car parented under it gets OnDisable and receives no
        // Start or Update.
        manager.gameLogic.carsParent.SetActive(false);
        manager.gameLogic.trafficModeInstantiater = Make("Traffic mode instantiater", root);
        manager.gameLogic.trafficModeInstantiater.SetActive(false);

        GameObject traffic = Make("Traffic", root);
        aiContoller = traffic.AddComponent<AIContoller>();
        aiContoller.carPrefabs = new[] { CarPrefab("Taxi", PaintCar.PaintGroup.paintGroup1, prefabs), CarPrefab("Pickup", PaintCar.PaintGroup.paintGroup2, prefabs) };
        CarsColors carsColors = traffic.AddComponent<CarsColors>();
        carsColors.colorGroup0 = new[] { new Color(1f, 0f, 0f) };
        carsColors.colorGroup1 = new[] { new Color(1f, 1f, 0f), new Color(1f, 0.5f, 0f) };
        carsColors.colorGroup2 = new[] { new Color(0f, 0f, 1f) };
        instanceTraffic = Make("City", root).AddComponent<InstanceTraffic>();
        instanceTraffic.trafficPrefab = traffic;

        zoneTraffic = managerObject.AddComponent<TrafficITSZoneActivation>();
        zoneTraffic.TSTrafficSpawnerPrefab = Make("TS Traffic Spawner", prefabs);
        // This makes two coins, ids 1 and 2, both of the default type Baylon (value 0). On the
        // first frame their Start registers them in stats.maxCollectables as Baylon: [1, 2].
        for (int id = 1; id <= 2; id++)
        {
            Make("Coin " + id, root).AddComponent<Collectables>().id = id;
        }

        GameObject screen = Make("Stats screen", root);
        statsScreen = screen.AddComponent<StatsLogicOverall>();
        statsScreen.lbDistanceDriven = screen.AddComponent<UILabel>();
        Make("Store", root).AddComponent<StoreInitData>();
        GameObject radar = Make("Radar", root);
        radarLabelInfo radarLabels = radar.AddComponent<radarLabelInfo>();
        radarLabels.lbSpeed = radar.AddComponent<UILabel>();
        radarLabels.lbName = radar.AddComponent<UILabel>();
        playServices = Make("Play services", root).AddComponent<PlayServices>();
    }

    /// <summary>
    /// Activates the scene, starts the Play services as the game does, and runs the first frame.
    /// </summary>
    public void Load()
    {
        root.SetActive(true);
        // StartService runs after activation, when every Awake and OnEnable has run and
        // MySingleton can find the Manager. The frame after it sends Start before Update.
        playServices.StartService();
        Engine.Frame();
    }

    static GameObject Make(string name, GameObject parent)
    {
        var go = new GameObject(name);
        // With a null parent the object stays at the top level, where Engine.Quit destroys it
        // together with its children.
        go.transform.SetParent(parent?.transform);
        return go;
    }

    static InfoCar CarInfo(string name, int quantity, GameObject prefabs)
    {
        InfoCar infoCar = Make(name, prefabs).AddComponent<InfoCar>();
        infoCar.quantity = quantity;
        return infoCar;
    }

    GameObject CarPrefab(string name, PaintCar.PaintGroup paintGroup, GameObject prefabs)
    {
        GameObject car = Make(name, prefabs);
        PaintCar paintCar = car.AddComponent<PaintCar>();
        paintCar.paintGroup = paintGroup;
        paintCar.carRenderer = new[] { Make("Body", car).AddComponent<Renderer>(), Make("Doors", car).AddComponent<Renderer>() };
        // Both slots hold the same Material object, white from the constructor, and every car
        // prefab made here shares it.
        paintCar.carMaterial = new[] { sharedPaint, sharedPaint };
        return car;
    }
}
