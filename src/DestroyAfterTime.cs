using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
    private float delay = 0.4f;//have a delay

    void Start()
    {
        // Removes this object 0.4 seconds after its first frame.
        Destroy(gameObject, delay);//wait for the delay and then destroy
    }
}
