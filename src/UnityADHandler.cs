/*
 * Ad handler subclass with an empty constructor and empty Unity callbacks.
 */
using UnityEngine;
public class UnityADHandler:BaseADHandler
{
    public UnityADHandler()
    {
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
