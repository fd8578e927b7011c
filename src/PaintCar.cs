/*
 * Repaints a car by pairing each renderer with the material at the same index and tinting it with
 * one colour through the shader's _Color property.
 */
using UnityEngine;

public class PaintCar : MonoBehaviour
{
    public enum PaintGroup { paintGroup0 = 0, paintGroup1, paintGroup2 }

    public Material[] carMaterial;

    public Renderer[] carRenderer;

    public PaintGroup paintGroup;

    public void IniPaintMaterials(Color color)
    {
        // carMaterial needs at least as many entries as carRenderer, or the indexing throws.
        for (int i = 0; i < carRenderer.Length; i++)
        {
            carRenderer[i].material = carMaterial[i];
            carRenderer[i].material.SetColor("_Color", color);
        }

    }
}
