using UnityEngine;

public class DestroyByBoundary : MonoBehaviour
{
    /// <summary>
    /// Only bullets leaving this trigger are removed; other objects pass out untouched.
    /// </summary>
    void OnTriggerExit(Collider other)//when the object out of game
    {
        if (other.tag == "Bullet")
        {
            Destroy(other.gameObject);//then destroy it
        }
    }
}
