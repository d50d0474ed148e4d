/*
 * Sets the Rigidbody once at start to a constant velocity of speed along the object's local right
 * axis.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
	public float speed;

	void Start ()
	{
		GetComponent<Rigidbody>().velocity = transform.right * speed;
	}
}
