/*
 * Counts the slider down from 60 at ten units per second, so about six seconds. From then on it
 * calls OpenGameOver every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class VideoAdsManager : MonoBehaviour {
    public Slider TimerTitle;
    private float Timer = 60;
    public InterfaceManager _intrManager;

    void Update () {
        TimerManager();
    }
    void TimerManager()
    {
        TimerTitle.value = Timer;
        if (Timer > 0)
        {
            Timer -= Time.deltaTime * 10;

        }
        else
        {
            _intrManager.OpenGameOver();
        }
    }
}
