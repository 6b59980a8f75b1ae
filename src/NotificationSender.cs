/*
 * Tracks a daily-reward countdown, stored in PlayerPrefs as a deadline in seconds, and schedules
 * an Android notification for when it ends. Start calls LoadTimer. On the first run, LoadTimer
 * sends a notification and sets the deadline; otherwise it either resumes the countdown or shows
 * the daily reward at once. Update then polls the clock and calls UIController.Instance.DailyIn
 * when the deadline passes.
 */
using UnityEngine;

using System;

using Assets.SimpleAndroidNotifications;

public class NotificationSender : MonoBehaviour {

    int _iTimer;
    bool _bStartCountDown = false;
    int _iTimeForDailyReward;
    DateTime _tempTime;
    DateTime _epochStart;
    int cur_time;
    int counter = 0;

    int defaultTimer = 1800;

    void Start() {

        LoadTimer();
    }

    /// <summary>
    /// Saves now + timer seconds as DailyTimer, starts the countdown and schedules the notification
    /// with text from LanguageControllerScript.Instance. Any exception is only logged, and the
    /// PlayerPrefs write may already have happened by then.
    /// </summary>
    public void SendNotification(int timer) {
        Debug.Log("Setting notifications");

        try
        {
            defaultTimer = timer;

            _iTimer = defaultTimer;
            int time_till_push = defaultTimer + 0; //time to get counter to zero
            // DateTime subtraction ignores Kind, so this counts seconds from 1970 on the local
            // clock. LoadTimer and Update use the same formula, so the values stay comparable.
            int cur_time = (int)(System.DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
            cur_time += time_till_push;
            _iTimeForDailyReward = cur_time;
            _bStartCountDown = true;
            PlayerPrefs.SetInt("DailyTimer", cur_time);

			NotificationManager.SendWithAppIcon(TimeSpan.FromSeconds(defaultTimer), LanguageControllerScript.Instance.GetNotificationText(), LanguageControllerScript.Instance.GetNotificationBody(), Color.white, NotificationIcon.Bell);
            
			Debug.Log("Notifications set and sent");
        }
        catch
        {
            Debug.LogError("Notifications exception");
        }
    }
	public void LoadTimer()
	{
        int first = PlayerPrefs.GetInt("FirstPlay", 0);
        Debug.Log("First load?: " + first);
		if (first == 0)
		{
            PlayerPrefs.SetInt("FirstPlay", 1);
            defaultTimer = 1800;

            _iTimer = defaultTimer;

            SendNotification(defaultTimer);
        }
        else
        {


            defaultTimer = 81800;

            _iTimer = defaultTimer;

            int cur_time = (int)(System.DateTime.Now - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
            int old_time = PlayerPrefs.GetInt("DailyTimer", 0);


            if (cur_time < old_time)
            {
                // Seconds left: a deadline of 1,000,500 and a current time of 1,000,000 give 500.
                _iTimer = -cur_time + old_time;
                _iTimeForDailyReward = old_time;
                _bStartCountDown = true;
            }
            else
            {
                UIController.Instance.DailyIn();
                _bStartCountDown = false;
            }
        }
        Debug.Log("Timer loaded and done");

    }

    void Update()
    {
        if (_bStartCountDown)
        {
            // The post-increment makes this check pass once every 32 frames, which limits how
            // often the clock is read.
            if (counter++ > 30)
            {
                counter = 0;
                {
                    _tempTime = System.DateTime.Now;
                    _epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
                    cur_time = (int)(_tempTime - _epochStart).TotalSeconds;

                    if (cur_time >= _iTimeForDailyReward)
                    {
                        UIController.Instance.DailyIn();
                        _bStartCountDown = false;
                    }
                }
            }
        }
    }
    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            PlayerPrefs.SetInt("FirstPlay", 1);
        }
    }
    void OnApplicationQuit()
    {
        PlayerPrefs.SetInt("FirstPlay", 1);
    }
}
