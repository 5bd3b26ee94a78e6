/*
 * Character controller driven from Update. Directional input moves and turns the character
 * relative to the camera's yaw, and Left Shift raises speed to 1.7 times the starting value. The
 * Movimiento animator integer gets 0 when idle, 1 when moving and 2 when moving with Shift.
 * Jumping combines a half-second input buffer with hold-to-extend upward velocity, gated by a
 * grounded flag that both collision callbacks and a downward raycast write. That same raycast
 * tilts the body to the ground normal, pickups tagged Lanita raise a counter shown in TXTlana, and
 * canMove lets other components freeze movement.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UIElements;

public class Mov : MonoBehaviour
{
    /// <summary>
    /// Static, so every Mov instance shares one count, and loading a scene does not reset it.
    /// </summary>
    public static int lanitas;
    public TMP_Text TXTlana;

    float anguloChar;
    float mover;
    float doblar;
    float TargetAngle;
    float refvelocity;
    float deltaANGULO;
    [SerializeField] float LerpRotacion;
    Vector3 movimiento;
    public GameObject Camara;
    public float speed = 5;
    private float initialSpeed;

    Quaternion Rotacion;
    public Animator anims;

    int state;

    Rigidbody rb;
    [SerializeField] float jumpIntensity = 2;
    [SerializeField] float JumpTimer = 1;
    private bool Jumping;
    private bool EnSuelo;
    private float JumpTimeCounter;
    private Queue<string> inputbuffer;

    public Transform rayPoint;
    public float raycast;

    public bool canMove;
    // Start is called before the first frame update
    void Start()
    {
        initialSpeed = speed;
        inputbuffer = new Queue<string>();
        rb = GetComponent<Rigidbody>();
        EnSuelo = false;
    }

    // Update is called once per frame
    void Update()
    {

        // GetAxis is smoothed, so Move keeps running briefly after the keys are released while
        // GetAxisRaw already reads 0. In that case the step is zero and the last rotation is kept.
        if (Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0)
        {
            if (canMove)
            {
                Move();
                state = 1;
            }

        }
        else
        {
            state = 0;
        }
        if(Input.GetKey(KeyCode.LeftShift))
        {
            // With speed 5, holding Shift gives 8.5. Speed is rebuilt from initialSpeed each
            // frame, so the boost never compounds.
            speed = initialSpeed * 1.7f;
            if(state!=0)
            state = 2;
        }
        else
        {
            speed = initialSpeed;
        }
        if(anims!=null)
        anims.SetInteger("Movimiento", state);

        TXTlana.text = lanitas.ToString();
        JumpSystem();
    }

    void Move()
    {
        doblar = Input.GetAxisRaw("Horizontal");
        mover = Input.GetAxisRaw("Vertical");
        movimiento = new Vector3(doblar, 0, mover).normalized;

        // Example: input to the right gives atan2(-1, 0) = -90, and DeltaAngle(-90, cameraYaw) =
        // cameraYaw + 90. With the camera at yaw 0, the character turns toward 90, the camera's
        // right; straight forward input yields the camera's own yaw.
        TargetAngle = Mathf.Atan2(-movimiento.x, movimiento.z) * Mathf.Rad2Deg;
        deltaANGULO = Mathf.DeltaAngle(TargetAngle, Camara.transform.eulerAngles.y);
        anguloChar = Mathf.SmoothDampAngle(transform.eulerAngles.y, deltaANGULO, ref refvelocity, LerpRotacion);
        if (movimiento.magnitude > 0.1f)
        {
            Rotacion = Quaternion.Euler(0, anguloChar, 0);
        }
        transform.rotation = Rotacion;
        Vector3 mueve = transform.forward * speed * Time.deltaTime * movimiento.magnitude;
        transform.position += mueve;

        if(Input.GetKey(KeyCode.LeftShift))
        {
            SoundManager.PlaySound(SoundManager.Sound.PlayerRun);
        }
        else
        {
            SoundManager.PlaySound(SoundManager.Sound.PlayerMove);
        }
    }

    private void OnDisable() {
        if(anims != null)
        anims.SetInteger("Movimiento", 0);
    }
    public void soundCheck()
    {
        if(transform.name == "Jacinta")
            SoundManager.PlaySound(SoundManager.Sound.DañoAbuela);
        else
           SoundManager.PlaySound(SoundManager.Sound.DañoNiño);

    }

    private void OnTriggerEnter(Collider collision)
    {

        if (collision.gameObject.tag == "Lanita")
        {
            lanitas++;
            Destroy(collision.gameObject);
        }

    }

    public void OnCollisionStay(Collision hit)
    {


        // Only the first contact is checked. Being grounded needs an upward normal from an object
        // tagged Ground.
        if (hit.contacts[0].normal.y > 0)
        {
            if (hit.gameObject.CompareTag("Ground"))
            {
                EnSuelo = true;
            }
            else
            {
                EnSuelo = false;
            }
        }
        else
        {
            EnSuelo = false;
        }

    }
    public void OnCollisionExit(Collision hit) 
    {
        EnSuelo = false;
    }

    void OnCollisionEnter(Collision collision) {


        // The landing sound plays when the body is still moving downward at the moment a new
        // collision begins.
        if(rb.velocity.y < 0) 
        {
            SoundManager.PlaySound(SoundManager.Sound.Landing);
        }
        
    }

    void JumpSystem()
    {
        if (Input.GetButtonDown("Jump"))
        {
            // Each press is buffered and dropped half a second later by quitarSalto, so a press
            // made shortly before touching ground still triggers a jump on landing.
            inputbuffer.Enqueue("Jump");
            Invoke("quitarSalto", 0.5f);
        }
        if (EnSuelo)
        {
            if (inputbuffer.Count > 0 && inputbuffer.Peek() == "Jump")
            {
                inputbuffer.Dequeue();
                // Assigning the whole velocity clears any horizontal Rigidbody velocity;
                // horizontal motion comes from the transform moves in Move instead.
                rb.velocity = Vector3.up * jumpIntensity;
                Jumping = true;
                JumpTimeCounter = JumpTimer;
            }
        }
        else if (Input.GetButton("Jump") && Jumping == true)
        {
            // Holding Jump keeps vertical velocity at jumpIntensity for up to JumpTimer seconds,
            // so longer holds jump higher.
            if (JumpTimeCounter > 0)
            {
                rb.velocity = Vector3.up * jumpIntensity;
                JumpTimeCounter -= Time.deltaTime;
            }
            else
            {
                Jumping = false;
            }
        }
        else if (Input.GetButtonUp("Jump"))
        {
            Jumping = false;
        }

        Vector3 rayOrigin = rayPoint.position;
        Debug.DrawRay(rayOrigin,Vector3.down*raycast,Color.green);
        RaycastHit hit;
        // The raycast overrides what the collision callbacks set, except that a hit on a
        // Player-tagged object leaves the flag unchanged.
        if (Physics.Raycast(rayOrigin,Vector3.down,out hit,raycast))
        {
            if(hit.transform.gameObject.tag != "Player")
            {
                EnSuelo = true;
            }
            Quaternion q = Quaternion.LookRotation(Vector3.ProjectOnPlane(transform.forward,hit.normal),hit.normal);
            // Keeps the current yaw but takes pitch and roll from the ground normal. Because it
            // uses unscaled time, the tilt keeps easing while Time.timeScale is 0.
            transform.localRotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(q.eulerAngles.x,transform.localEulerAngles.y,q.eulerAngles.z),Time.unscaledDeltaTime*3);
        }
        else
        {
            EnSuelo = false;
        }
    }
    void quitarSalto()
    {
        // Guarded because the buffered press may already have been consumed by a jump.
        if (inputbuffer.Count > 0)
        inputbuffer.Dequeue();
    }
}
