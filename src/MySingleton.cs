using UnityEngine;

/// <summary>
/// Gives the live T in the scene; null once it is destroyed.
/// </summary>
public class MySingleton<T> where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Object.FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
