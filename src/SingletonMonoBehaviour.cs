using UnityEngine;

/// <summary>
/// A MonoBehaviour of which the scene holds one. Instance finds the live one and keeps it; a second
/// one destroys itself in Awake.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    Debug.LogError(typeof(T) + " is not in the scene.");
                }
            }
            return instance;
        }
    }

    protected void Awake()
    {
        if (this != Instance)
        {
            Destroy(this);
        }
    }
}
