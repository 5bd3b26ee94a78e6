using UnityEngine;

public class ActiveTela : MonoBehaviour
{
    public GameObject tela;
    Collider col;

    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider>();
    }

   public void activarTela()
    {
        tela.SetActive(true);
        col.enabled = false;
        this.enabled = false;
    }

}
