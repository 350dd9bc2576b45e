/*
 * Each time the object is enabled, fades the attached Image in from transparent, raising alpha by
 * alphaSpeed per second. Once fully visible, it waits one more second and optionally activates
 * another object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LerpBGAlpha : MonoBehaviour
{
    private Image bgImage;
    private float alphaColor;
    public float alphaSpeed;
    [SerializeField]
    private bool isEnableNext;

    [SerializeField]
    private GameObject enableGameObj;

    void OnEnable()
    {
        alphaColor = 0f;
        bgImage = GetComponent<Image>();
        bgImage.color = new Color(bgImage.color.r, bgImage.color.g, bgImage.color.b, 0);
        StartCoroutine(LerpImageAlpha());
    }

    IEnumerator LerpImageAlpha()
    {
        // The loop runs until alpha reaches 1; with alphaSpeed 2 that takes about half a second.
        // With an alphaSpeed of zero or less, it never ends.
        while (bgImage.color.a < 1f)
        {
            alphaColor += alphaSpeed * Time.deltaTime;
            bgImage.color = new Color(bgImage.color.r, bgImage.color.g, bgImage.color.b, alphaColor);
            yield return null;
        }

        // Clamps any overshoot past 1 from the last step.
        bgImage.color = new Color(bgImage.color.r, bgImage.color.g, bgImage.color.b, 1);

        yield return new WaitForSeconds(1f);
        if (isEnableNext)
        {            
            enableGameObj.SetActive(true);
        }

    }
}
