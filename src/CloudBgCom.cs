/*
 * A MonoBehaviour whose Awake creates an empty list of Images; Start and Update have empty bodies.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CloudBgCom : MonoBehaviour
{
    private List<Image> cloudList;
    void Awake()
    {
        cloudList = new List<Image>();
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
