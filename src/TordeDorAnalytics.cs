using UnityEngine;

public class TordeDorAnalytics : MonoBehaviour
{

    /// <summary>
    /// The instance of this object.
    /// </summary>
    private static TordeDorAnalytics _instance;

    // Use this for initialization
    void Awake()
    {
        // The first copy to wake becomes the shared instance.
        if (!_instance)
        {
            _instance = this;
        }
        else
        {
            // Later copies, such as one from a reloaded scene, destroy themselves and return so no
            // second session starts.
            Destroy(gameObject);
            return;
        }

        // Keeps the instance alive across scene loads.
        DontDestroyOnLoad(gameObject);

        googleAnalytics.StartSession();
    }

    /// <summary>
    /// Gets the instance of this object.
    /// </summary>
    /// <value>The instance.</value>
    public static TordeDorAnalytics Instance { get { return _instance; } }

    /// <summary>
    /// The reference to the google analytics component.
    /// </summary>
    public GoogleAnalyticsV4 googleAnalytics;

    /// <summary>
    /// Logs the name of the current screen with the specified String
    /// </summary>
    /// <param name="screenName">Screen name.</param>
    public void LogCurrentScreen(string screenName)
    {
        googleAnalytics.LogScreen(screenName);
    }

    public void AdCompletedEvent()
    {
        googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("Reward Video Ad")
            .SetEventAction("Completed"));
    }
}
