/*
 * An empty MonoBehaviour with no fields or methods.
 */
using PririTo;
using UnityEngine;

public class ItemBaseCom : MonoBehaviour
{
}
