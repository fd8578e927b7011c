using UnityEngine;

public class TrafficITSZoneActivation : MonoBehaviour
{
    public GameObject TSTrafficSpawnerPrefab;
    private GameObject TSTrafficSpawnerInstance;

    private GameObject TestSwicherInstance;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    // Create Traffic Spawner
    public void CreateTraffic()
    {
        // Removes the spawner and detector of an earlier CreateTraffic, so that they do not pile up.
        DeleteTraffic();

        // Removes the pool left from an earlier spawn so the new spawner does not sit next to it.
        GameObject oldPool = GameObject.Find("TrafficCarsContainer");
        if (oldPool)
        {
            Destroy(oldPool);
        }

        GameObject tmpGO = new GameObject("Traffic Detector");
        // The detector is parented to the current car so it moves with the player.
        tmpGO.transform.SetParent(MySingleton<Manager>.Instance.gameLogic.currentCar);
        tmpGO.transform.localPosition = Vector3.zero;
		tmpGO.AddComponent<TestSwitcher> ();
        TestSwicherInstance = tmpGO;

        TSTrafficSpawnerInstance = Instantiate(TSTrafficSpawnerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
        TSTrafficSpawnerInstance.SetActive(true);
    }

    public void DeleteTraffic()
    {
        if (TSTrafficSpawnerInstance != null)
        {
            // Destroyed immediately so a CreateTraffic in the same frame does not find the old
            // spawner.
            DestroyImmediate(TSTrafficSpawnerInstance);
        }

        if (TestSwicherInstance != null)
        {
            DestroyImmediate(TestSwicherInstance);
        }

        GameObject carPool = GameObject.Find("TrafficCarsContainer");
        if (carPool)
        {
            Destroy(carPool);
        }
    }
}
