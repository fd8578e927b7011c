using UnityEngine;

public class CarsColors : MonoBehaviour
{
    public enum ColorGroups { colorGroup0 = 0, colorGroup1, colorGroup2 };

    public Color[] colorGroup0;

    public Color[] colorGroup1;

    public Color[] colorGroup2;

    PaintCar paintCar;

    public ColorGroups colorGroups;

    public Color GetColorGroup(GameObject car) {
        paintCar = car.GetComponent<PaintCar>();

        // Each paint group takes a colour of its own colour group; anything else returns magenta.
        // Throws if that colour group is empty.
        switch (paintCar.paintGroup) {
            case PaintCar.PaintGroup.paintGroup0: return colorGroup0[UnityEngine.Random.Range(0, colorGroup0.Length)];
            case PaintCar.PaintGroup.paintGroup1: return colorGroup1[UnityEngine.Random.Range(0, colorGroup1.Length)];
            case PaintCar.PaintGroup.paintGroup2: return colorGroup2[UnityEngine.Random.Range(0, colorGroup2.Length)];
        }

        return Color.magenta;
    }
}
