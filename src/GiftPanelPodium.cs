/*
 * A MonoBehaviour holding one private Text field and no methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class GiftPanelPodium : MonoBehaviour
{
    private Text currentText;
}
