using UnityEngine;
using System.Linq;
// Script utilizado en el enemigo.
public class Ohmyenemy : MonoBehaviour
{
    private int objetivo;
    private int rutina;
    private float cronometro;
    public Animator ani;
    private Quaternion angulo;
    private float grado;
    public GameObject[] Player;
    public GameObject PlayerVid;
    public float Distancia = 5; // Distancia para el enemigo impida mirar al player.
    public float damage = 30;
    public float enemigo_vida = 100;
    public int count = 1;
    Rigidbody m_Rigidbody;

    // Start is called before the first frame update
    void Start()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
        ani = GetComponent<Animator>();
    }

    /// <summary>
    /// Targets the nearest Player. It wanders while that player is farther than Distancia and
    /// chases once it is within range.
    /// </summary>
    public void Comportamiento()
    {
        // Player must not be empty, because Min on an empty array throws.
        float[] distancia = new float[Player.Length];
        

        for (int i = 0; i < Player.Length; i++)
        {
            distancia[i] = Vector3.Distance(transform.position, Player[i].transform.position);
        }
        float masCerca = distancia.Min(); // Distancia minima para el enemigo.
        // When two distances are equal, the last matching index wins.
        for (int i = 0; i < Player.Length; i++)
        {
            if(Vector3.Distance(transform.position, Player[i].transform.position) == masCerca)
            {
                objetivo = i;
            }
        }

        if (Vector3.Distance(transform.position, Player[objetivo].transform.position) > Distancia)
        {
            cronometro += 1 * Time.deltaTime;

            // Every 4 seconds, rutina is re-rolled to 0 (idle) or 1. The integer Range excludes 2.
            if (cronometro >= 4)
            {
                rutina = UnityEngine.Random.Range(0, 2); // (0,2) lo puse a dos para llamar a la rutina 2 xd, cuando se pone 3 hay un caso en que se el enemigo no se puede regresar a una rotacion exacta neesaria para irse caminando. Evita que se caiga eso es todo.
                cronometro = 0; 
            }
            switch(rutina)
            {
                case 0:
                    ani.SetBool("walk", false);
                break;
                case 1:
                    grado = UnityEngine.Random.Range(0, 360);// Angulo que generara el enemigo en su mapa para posteriormente caminar
                    angulo = Quaternion.Euler(0, grado, 0);
                    // Case 1 runs for a single frame. Case 2 keeps turning and walking until the
                    // next re-roll.
                    rutina++;
                break;
                case 2:
                    // The enemy turns at most 0.5 degrees per frame and moves 1 unit per second.
                    transform.rotation = Quaternion.RotateTowards(transform.rotation, angulo, 0.5f); // Rotacion del enemigo para que camine en el mapa.
                    transform.Translate(Vector3.forward *1* Time.deltaTime);
                    ani.SetBool("walk", true);
                break;
            }
        }
        else
        {
            Vector3 direccion = Player[objetivo].transform.position - this.transform.position;
            // Zeroing y keeps the turn around the vertical axis only. The chase uses 3 degrees per
            // frame and 3 units per second.
            direccion.y = 0;
            Quaternion rotacion = Quaternion.LookRotation(direccion);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, rotacion, 3f);
            ani.SetBool("walk", true);
            transform.Translate(Vector3.forward * 3 * Time.deltaTime);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Damage is taken from PlayerVid's Vida, not from the object that entered. That object
            // needs Animator and Mov components.
            PlayerVid.GetComponent<Vida>().vidaPlayer -= damage;
            other.GetComponent<Animator>().SetTrigger("daño");
            other.GetComponent<Mov>().soundCheck();
            ani.SetTrigger("Attack");
        }
    }

    private void OnTriggerStay(Collider dam)
    {
        if (dam.gameObject.tag == "Rayo")
        {
            // This runs on every physics step while a Rayo object stays inside, so 100 life lasts
            // 20 steps. SoundManager limits the sound to one play per 0.7 s.
            enemigo_vida -= 5;
            SoundManager.PlaySound(SoundManager.Sound.ArañaDaño);
        }
    }

    private void DropItem()
    {
        for (int i = 0; i < count; i++)
        {
            // Requires a Drop component and spawns count copies of its Model.
            Instantiate(GetComponent<Drop>().Model, transform.position, Quaternion.identity);
        }
    }
    void Update()
    {
        Comportamiento();
        if (enemigo_vida <= 0)
        {
            damage = 0;
            Distancia = 0;
            m_Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            SoundManager.PlaySound(SoundManager.Sound.ArañaMuerte);
            ani.SetBool("muerte", true);
            // The destroy is delayed 1 s so the death animation can play. Disabling the component
            // stops Update, so this block runs once.
            Destroy(gameObject, 1);
            DropItem();
            this.enabled = false;
        }
    }
}
