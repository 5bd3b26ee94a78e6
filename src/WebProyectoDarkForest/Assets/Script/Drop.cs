/*
 * Holds a single public GameObject reference, Model, with no behavior.
 */
using UnityEngine;

public class Drop : MonoBehaviour
{
    public GameObject Model;
}
