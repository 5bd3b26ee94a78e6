/*
 * Loads the scene named in nombreScena when a collider tagged Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class final : MonoBehaviour
{
    public string nombreScena;

    private void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Player"))
        {
            SceneManager.LoadScene(nombreScena);
        }
    }
}
