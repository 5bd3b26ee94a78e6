/*
 * Switches control between two Mov characters so only one is enabled at a time, and tells the
 * Follow camera which one to track; Z or Tab swaps them.
 */
using System;
using UnityEngine;
public class Cambio : MonoBehaviour
{
    bool primeraVez = true;
    public Mov abuela;
    public Mov NENE;
    int turnoNene;
    public Follow camaraFollow;
    // Start is called before the first frame update
    void Start()
    {
        // turnoNene starts at 0, so this first call sets it to 1 and play begins with NENE active.
        Cambiar();
        SoundManager.Initialize();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.Tab))
        {
            Cambiar();
        }
    }

    public void sonidosCheck()
    {
        // Latches after the first call, so only one death sound ever plays.
        if (primeraVez)
         {
            if (turnoNene == 1)
            {
                SoundManager.PlaySound(SoundManager.Sound.MuerteNiño);
                primeraVez = false;
            }
            else
            {
                SoundManager.PlaySound(SoundManager.Sound.MuerteAbuela);
                primeraVez = false;
            }
         }
    }

    public void Cambiar()
    {
        if (turnoNene == 0)
        {
            turnoNene = 1;
        }
        else
        {
            turnoNene = 0;
        }

        // 1 converts to true and 0 to false, so exactly one of the two Mov components stays
        // enabled.
        NENE.enabled = Convert.ToBoolean(turnoNene);
        abuela.enabled = !Convert.ToBoolean(turnoNene);
        camaraFollow.cambioPlayer(NENE.enabled);
        Debug.Log("cambio");
    }
}
