/*
 * Tracks player health on a 0–100 scale shown in a slider, with a coroutine regenerating 0.3 every
 * 0.1 s, or 3 per second, while below 100. At zero health, the current player's death animation is
 * set, cambio.sonidosCheck is called, and both its Mov and the cambio component are disabled.
 * After two seconds, the GameOver scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Vida : MonoBehaviour
{
    public float vidaPlayer = 100;
    public Follow camara;
    public Slider VidaVisual;
    public Cambio cambio;
    [SerializeField] GameObject gameover;
    bool vivo = true;
    public GameObject menupausa;

    // Start is called before the first frame update
    void Start()
    {
       StartCoroutine(tiempo());
       vivo = true;
    }

    // Update is called once per frame
    void Update()
    {
        // vivo stays false after the first trigger, so even though regeneration keeps running
        // during the two-second wait, the sequence never restarts.
        if (vidaPlayer <= 0 && vivo)
        {
            // The current player must carry both an Animator and a Mov component.
            camara.CurrentPlayer.GetComponent<Animator>().SetBool("muerte",true);
            cambio.sonidosCheck();

            camara.CurrentPlayer.GetComponent<Mov>().enabled = false;
            cambio.enabled = false;
            Debug.Log("Game over!");
            vivo = false;
            StartCoroutine(morir());
            
        }
        VidaVisual.GetComponent<Slider>().value = vidaPlayer;
    }

    IEnumerator morir()
    { 
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("GameOver");
    }

    IEnumerator tiempo()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (vidaPlayer < 100)
            {
                vidaPlayer += 0.3f;
            }
        }

    }
}
