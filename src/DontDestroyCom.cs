/*
 * Keeps its GameObject, with its children, alive across scene loads by marking it in Awake.
 */
using UnityEngine;

public class DontDestroyCom : MonoBehaviour
{

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
