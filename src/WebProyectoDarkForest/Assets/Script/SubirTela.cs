/*
 * While the player stays in contact and any movement input is held, lifts the player upward at 2
 * units per second.
 */
using UnityEngine;

public class SubirTela : MonoBehaviour
{

    private void OnCollisionStay(Collision collision)
    {
        if (Input.GetAxis("Vertical") != 0 || Input.GetAxis("Horizontal") != 0)
        {
            if (collision.transform.CompareTag("Player"))
            {
                collision.transform.position += Vector3.up * 2 * Time.deltaTime;
            }
        }

    }
}
