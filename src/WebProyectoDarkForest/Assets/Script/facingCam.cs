using UnityEngine;

public class facingCam : MonoBehaviour
{
    public Transform look;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(look);
    }
}
