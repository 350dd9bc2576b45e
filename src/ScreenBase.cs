using System.Collections;
using UnityEngine;

/// <summary>
/// This class takes care of hiding/showing
/// the screen shown on the application.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class ScreenBase : MonoBehaviour
{
    /// <summary>
    /// The canvas group.
    /// </summary>
    private CanvasGroup canvasGroup;

    /// <summary>
    /// The speed at which the alpha of the canvas group gets changed.
    /// </summary>
    [SerializeField]
    private float alphaSpeed;

    /// <summary>
    /// The type of fade.
    /// </summary>
    [SerializeField]
    private FadeType fadeType;

    /// <summary>
    /// An event raised whenever a ScreenBase is enabled.
    /// </summary>
    public static event System.Action<ScreenType, float, bool> EnableScreen;

    /// <summary>
    /// Gets the canvas group attached to the object.
    /// </summary>
    protected virtual void Awake()
    {
        // RequireComponent guarantees a CanvasGroup is present here.
        canvasGroup = GetComponent<CanvasGroup>();
    }

    /// <summary>
    /// Starts the fade when the screen is enabled.
    /// </summary>
    protected virtual void OnEnable()
    {
        //Based on the fadeType, Set some parameters.
        switch (fadeType)
        {
            //For fade in, set alpha to 0
            //and start fading in.
            case FadeType.FadeIn:
                // Alpha is reset on every enable, so reopening a screen restarts the fade from
                // hidden.
                canvasGroup.alpha = 0f;
                // Unity stops coroutines when the object is disabled, so this restarts the fade
                // each time.
                StartCoroutine(FadeIn());
                break;
            //For fade out, set alpha to 1
            //and start fading out.
            case FadeType.FadeOut:
                canvasGroup.alpha = 1;
                StartCoroutine(FadeOut());
                break;
            // None leaves the alpha as the scene or the last fade left it.
            case FadeType.None:
            default:
                break;
        }
    }

    /// <summary>
    /// A coroutine that fades in the screen.
    /// </summary>
    protected virtual IEnumerator FadeIn()
    {
        //While alpha of canvasgroup is less than 1,
        //Adjust the alpha according to the speed.
        while (canvasGroup.alpha < 1f)
        {
            // alphaSpeed is alpha per second, so 2 fades fully in 0.5 s. It must be above zero,
            // and the fade stalls while Time.timeScale is 0.
            canvasGroup.alpha += alphaSpeed * Time.deltaTime;
            yield return null;
        }
        //Set alpha to 1 when it is over.
        canvasGroup.alpha = 1f;
    }


    /// <summary>
    /// A coroutine that fades out the screen.
    /// </summary>
    protected virtual IEnumerator FadeOut()
    {
        //While alpha of canvasgroup is greater than 0,
        //Adjust the alpha according to the speed.
        while (canvasGroup.alpha > 0f)
        {
            canvasGroup.alpha -= alphaSpeed * Time.deltaTime;
            yield return null;
        }
        //Set alpha to 0 when it is over.
        canvasGroup.alpha = 0f;
    }
}
