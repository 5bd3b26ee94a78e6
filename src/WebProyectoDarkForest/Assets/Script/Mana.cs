/*
 * Manages the character's mana. Pressing E while the Mov component is enabled spends costoMana and
 * turns on the rayo beam, and releasing E turns it off. The Attack animator flag mirrors whether
 * the beam is active. A coroutine ticks every 0.1 s, refilling mana while not attacking and
 * draining it while attacking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mana : MonoBehaviour
{
    public Slider visualMana;
    public float mana;
    public int costoMana;
    public bool ataque;
    bool atacando;
    [SerializeField] GameObject rayo;
    Mov mov;
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        mov = GetComponent<Mov>();
        StartCoroutine(tiempo());
        ataque = false;
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if(mov.enabled)
        {
            if(Input.GetKeyDown(KeyCode.E) && mana >= costoMana)
            {
                mana -= costoMana;
                print("FIRE!");
                ataque = true;
                atacando = true;

                if(ataque)
                {
                    rayo.SetActive(true);
                    ataque = false;
                }
            }
        }
        

        visualMana.GetComponent<Slider>().value = mana;

        if(!ataque && Input.GetKeyUp(KeyCode.E))
        {
            rayo.SetActive(false);
            atacando = false;
        }

        // The drain can push mana below zero, so it is clamped back to 0 here and the beam is
        // forced off.
        if(mana <= 0)
        {
            mana = 0;
            rayo.SetActive(false);
            atacando = false;
        }
        anim.SetBool("Attack",rayo.activeInHierarchy);
    }

    IEnumerator tiempo()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            // At ten ticks a second, +0.5 refills 5 mana per second until it reaches at least 100,
            // while an active beam drains 0.7 per tick, 7 per second.
            if (mana < 100 && !atacando)
            {
                mana += 0.5f;
            }
            if (atacando)
            {
                mana -= 0.7f;
            }
        }

    }
}
