/*
 * Adds no behavior; its Awake is empty.
 */
using UnityEngine;

public class blast_7Com : MonoBehaviour
{
    private void Awake()
    {
    }
}
