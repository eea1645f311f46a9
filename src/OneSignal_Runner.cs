/*
 * Starts OneSignal with the Inspector-set app id when the scene starts, registering a static
 * opened-notification handler whose body is empty.
 */
using UnityEngine;
public class OneSignal_Runner : MonoBehaviour {

    public string _appId;

    private static OneSignal.NotificationOpened Handler;

    void Start () {
        Init();
    }
	void Init()
    {
        OneSignal.StartInit(_appId).HandleNotificationOpened(HandleNotificationOpened).EndInit();
    }
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
        
    }
}
