using System;
using UnityEngine;
public class Cambio : MonoBehaviour
{
    bool one = true;
    public Mov abuela;
    public Mov NENE;
    int toBool;
    public Follow camaraFollow;
    // Start is called before the first frame update
    void Start()
    {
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
        if (one)
         {
            if (toBool == 1)
            {
                SoundManager.PlaySound(SoundManager.Sound.MuerteNiño);
                one = false;
            }
            else
            {
                SoundManager.PlaySound(SoundManager.Sound.MuerteAbuela);
                one = false;
            }
         }
    }

    public void Cambiar()
    {
        if (toBool == 0)
        {
            toBool = 1;
        }
        else
        {
            toBool = 0;
        }

        NENE.enabled = Convert.ToBoolean(toBool);
        abuela.enabled = !Convert.ToBoolean(toBool);
        camaraFollow.cambioPlayer(NENE.enabled);
        Debug.Log("cambio");
    }
}
