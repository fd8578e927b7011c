// Stand-in for NGUI's UILabel: the text that the scripts set.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}
