/*
 * Holds two UILabel references, one for speed text and one for name text.
 */
using UnityEngine;

public class radarLabelInfo : MonoBehaviour
{
    public UILabel lbSpeed;
    public UILabel lbName;
}
