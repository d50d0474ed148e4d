using UnityEngine;

public class DontDestroy : MonoBehaviour
{
    void Awake()
    {
        // The object survives scene loads; reloading a scene that also holds it makes a second
        // copy.
        GameObject.DontDestroyOnLoad(gameObject);//keep game object alive on load to new scene
    }
}
