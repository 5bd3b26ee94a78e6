/*
 * Loads a scene by name, or restores normal time scale and quits the application.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class cambioescena : MonoBehaviour
{
    public void CargarScena(string nombreLvl) {
        SceneManager.LoadScene(nombreLvl);    
    }
    
    public void Salir()
    {
        Time.timeScale = 1;
        Application.Quit();
    }
}
