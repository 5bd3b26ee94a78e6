/*
 * Lets the character weave a cloth when inside a trigger tagged Tela. The trigger callbacks set
 * canTejer and play an alert on entry. Holding E counts tiempoTejer down, freezes movement through
 * Mov.canMove and shows a line that shrinks with the time left. When the timer runs out, the first
 * Tela collider within radio of centro on abuelaLayer is activated and weaving is disarmed.
 * Releasing E, leaving the area or disabling Mov resets the timer, and the sig object mirrors
 * canTejer.
 */
using UnityEngine;

public class Tejer : MonoBehaviour
{
    public Animator anim;
    public int lanas;
    public Mov movimiento;
    public float tiempoTejer;//tiempo disponible para tejer
    private float inTiempoTejer;
    public bool canTejer;
    public LayerMask abuelaLayer;
    public CapsuleCollider capsule;
    public Transform centro;
    public float radio;
    public Transform line;
    [SerializeField] GameObject sig;
    void Start()
    {
        anim = GetComponent<Animator>();
        movimiento = GetComponent<Mov>();
        inTiempoTejer = tiempoTejer;
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(centro.position, radio);
    }

    void Update()
    {
        if (canTejer && movimiento.enabled)
        {
 
            if (Input.GetKey(KeyCode.E))
            {
                anim.SetBool("Tejer",true);
                tiempoTejer -= Time.deltaTime;
                line.gameObject.SetActive(true);
                // The line's z scale equals the remaining time, so with tiempoTejer 3 it starts at
                // 3 and reaches 0 when weaving completes.
                line.localScale = new Vector3(1,1,tiempoTejer);

                if(tiempoTejer <= 0)
                {   
                    tiempoTejer = 0;
                    anim.SetBool("Tejer",false);
                    
                    // If no Tela collider is inside the sphere, the timer stays at 0 and this
                    // check repeats every frame E is held.
                    Collider[] hit = Physics.OverlapSphere(centro.position,radio,abuelaLayer);

                    for(int i = 0; i< hit.Length; i++)
                    {
                         if(hit[i].CompareTag("Tela"))
                            {
                                // Every Tela-tagged collider in the sphere must carry ActiveTela,
                                // since the result is used directly.
                                hit[i].GetComponent<ActiveTela>().activarTela();
                                Debug.Log(hit.Length.ToString()+ " " +i.ToString());
                                canTejer = false;
                                SoundManager.PlaySound(SoundManager.Sound.PuenteListo);
                                break;
                            }
                    }
                    
                }
                // Movement is frozen for each frame E is held. Once canTejer becomes false, the
                // outer else restores it on the next frame.
                movimiento.canMove = false;
            }
            else
            {
                line.gameObject.SetActive(false);
                movimiento.canMove = true;
                anim.SetBool("Tejer",false);
                tiempoTejer = inTiempoTejer;
            }
        }
        else
        {
            // Resetting here means that leaving the cloth area or disabling Mov always releases
            // movement and restarts the full timer.
            movimiento.canMove = true;
            anim.SetBool("Tejer",false);
            tiempoTejer = inTiempoTejer;
        }

        if(canTejer)
        {
            sig.SetActive(true);
        }
        else
        {
            sig.SetActive(false);
        }
    }

    private void OnTriggerStay(Collider other) 
    {
        if(other.CompareTag("Tela"))
        {
            // Set true on every physics step a Tela trigger is touched, so weaving can re-arm
            // after completion while such a trigger stays in contact.
            canTejer = true;
        }
    }

    private void OnTriggerEnter(Collider other) 
    {
        if(other.CompareTag("Tela"))
        {
            SoundManager.PlaySound(SoundManager.Sound.AlertaTejer);
        }
    }

        private void OnTriggerExit(Collider other) 
    {
        if(other.CompareTag("Tela"))
        {
            canTejer = false;
        }
    }



}
