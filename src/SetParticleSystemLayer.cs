/*
 * Sets this object's Renderer sorting order to the parent Canvas order plus sortOrderChange, so
 * particles draw in step with that UI layer.
 */
using UnityEngine;

public class SetParticleSystemLayer : MonoBehaviour
{
    private Renderer render;

    public Transform parentCanvas;

    public int sortOrderChange;

    private void Awake()
    {
        render = GetComponent<Renderer>();
    }

    private void Start()
    {
        var parent = parentCanvas.GetComponent<Canvas>();
        if (parent != null && render != null)
        {
            render.sortingOrder = parent.sortingOrder + sortOrderChange;
        }
    }
}
