using UnityEngine;

/// <summary>
/// Sits on the traffic prefab beside CarsColors and spawns the city's traffic cars.
/// </summary>
public class AIContoller : MonoBehaviour
{
    public GameObject[] carPrefabs;

    /// <summary>
    /// Each car is spawned under GameLogic's carsParent and painted in a colour of its paint group.
    /// </summary>
    public void InstantiateCars()
    {
        CarsColors carsColors = GetComponent<CarsColors>();
        foreach (GameObject carPrefab in carPrefabs)
        {
            GameObject car = Instantiate(carPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            car.transform.SetParent(MySingleton<Manager>.Instance.gameLogic.carsParent.transform);
            car.GetComponent<PaintCar>().IniPaintMaterials(carsColors.GetColorGroup(car));
        }
    }
}
