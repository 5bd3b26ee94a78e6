/*
 * Smoothly trails the character that Cambio selected, and shows an effect object when scenery
 * blocks the line from the main camera to that character.
 */
using UnityEngine;

public class Follow : MonoBehaviour
{
    public GameObject abuela;
    public GameObject nino;
    public GameObject efect;
    public GameObject CurrentPlayer;

    public float smoothTime = .1f;

    private Vector3 offset;
    /// <summary>
    /// SmoothDamp updates this velocity each frame, so it must persist between calls for the motion
    /// to stay smooth.
    /// </summary>
    private Vector3 refvelocity;

    // Start is called before the first frame update
    void Start()
    {
       offset = new Vector3(0, -0.28f, -0.25f);
    }

    public void cambioPlayer(bool NeneAbue)
    {
        if(NeneAbue)
        {
            CurrentPlayer = nino;
        }
        else
        {
            CurrentPlayer = abuela;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // CurrentPlayer must be set, in the Inspector or by cambioPlayer, before the first frame.
        transform.position = Vector3.SmoothDamp(transform.position, CurrentPlayer.transform.position + offset, ref refvelocity, smoothTime);
        
        Debug.DrawLine(Camera.main.transform.position, CurrentPlayer.transform.position, Color.red);
        RaycastHit hit;
        
        // If another Player-tagged object is hit first, the effect is left as it is; any other
        // blocker shows it, and reaching the character hides it.
        if(Physics.Linecast(Camera.main.transform.position, CurrentPlayer.transform.position, out hit)){
            if (CurrentPlayer.transform != hit.transform)
            {
                if(hit.transform.CompareTag("Player"))
                {
                    return;
                }
                else
                efect.SetActive(true);
            }
            else if(CurrentPlayer.transform == hit.transform)
            {
                efect.SetActive(false);
            }
        }



    }
}
