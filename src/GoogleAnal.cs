/*
 * Reports the active scene's name as a screen view through Gav4 when the component starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GoogleAnal : MonoBehaviour
{
    public GoogleAnalyticsV4 Gav4;

    // Use this for initialization
    void Start()
    {
        Gav4.LogScreen(SceneManager.GetActiveScene().name);
    }
}
