using UnityEngine;
using UnityEngine.SceneManagement;

public class Pausa : MonoBehaviour
{
    public bool pauseToggle;//pausa real: true y pausa simple false xd
    [SerializeField] GameObject menuPausa;
    // Start is called before the first frame update
    void Start()
    {
        pauseToggle = false;
    }

    // Update is called once per frame
    void Update()
    {
        
        if(menuPausa.activeInHierarchy)
        {
            Time.timeScale = 0;//pausa
        }
        else
        {
          Time.timeScale = 1;//play
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (pauseToggle)
            {
               Debug.Log(Time.timeScale);
               menuPausa.SetActive(false);
               
              
            }
            else
            {
              Debug.Log(Time.timeScale);
              menuPausa.SetActive(true);

            }
            
            pauseToggle=!pauseToggle;
           
        }
          
    }
    public void Salir()
    {
        Application.Quit();
    }
    public void Reanudar()
    {
        menuPausa.SetActive(false);
        pauseToggle = false;
    }
    public void irEscenaMenu(int numeroEscena){
        SceneManager.LoadScene(numeroEscena);
    }
}
