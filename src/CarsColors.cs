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

        // Only paintGroup0 has a case; other groups return magenta. Throws if colorGroup0 is
        // empty.
        switch (paintCar.paintGroup) {
            case PaintCar.PaintGroup.paintGroup0: return colorGroup0[UnityEngine.Random.Range(0, colorGroup0.Length)];
        }

        return Color.magenta;
    }
}
