/*
 * Each frame, shrinks this UI image by scaleDown per second and raises its alpha by alphaTime per
 * second, until its x scale is at most 1. Then, unless isFish is set, it switches on the VFX
 * object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScaleDownC : MonoBehaviour
{
    public Vector3 scaleDown;
    public float waitTime;
    public bool isFish;
    public GameObject VFX;
    public float alphaTime;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Scaling());
    }

    IEnumerator Scaling()
    {
        // Only the x scale is checked, so if it starts at 1 or below, nothing shrinks but VFX
        // still turns on.
        while (gameObject.transform.localScale.x > 1f)
        {
            transform.localScale -= scaleDown * Time.deltaTime;
            Color temp = GetComponent<Image>().color;
            temp.a += alphaTime * Time.deltaTime;
            GetComponent<Image>().color = temp;
            yield return new WaitForEndOfFrame();
        }

        //VFX SetUp
        if (!isFish)
        {
            VFX.active = true;
        }
    }
}
