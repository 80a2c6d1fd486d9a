/*
 * On start, hooks the attached Button's click to set the assigned Animator's "Fall" bool to true.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestBtn : MonoBehaviour
{
    public Animator a;
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>{
            a.SetBool("Fall",true);
        });
    }

    private void Update()
    {
    }
}
