/*
 * Schedules and cancels Android local notifications for the pet's stats and for return reminders,
 * keeping a PlayerPrefs flag per category so that a later cancel knows what is pending. Start
 * seeds the flags and languageID. Pausing or quitting reschedules every category from the current
 * ParameterManager values through CreateNotification, and resuming cancels them through
 * CancelAllNotifications. Each notification id is a category hundred plus languageID, and its
 * title and text are read from LanguageManager.textContainer at the category index, so the
 * language data must be loaded before any of these methods run. All scheduling is skipped when the
 * enableNotification preference is 0.
 */
using UnityEngine;
using System;

public class NotifyController : MonoBehaviour
{

    public static int languageID;  // ID языка(уведомления будут отображаться на языке игры).

    private bool pauseAfterStart = false; // Метод паузы, активируется только после того как игра была запущена.

    private void Start()
    {
        Debug.Log("start:" + DateTime.Now);

        /*МЕТОД ЗАПУСКАЕТСЯ ПРИ ЗАПУСКЕ ИГРЫ*/

        if (!PlayerPrefs.HasKey("languageId"))
            PlayerPrefs.SetInt("languageId", 0);               //语言ID

        // Each have…Notif flag is 1 while a notification of that category is scheduled and 0
        // otherwise; a missing key counts as nothing pending.
        if (!PlayerPrefs.HasKey("haveMoodNotif"))
            PlayerPrefs.SetInt("haveMoodNotif", 0);

        if (!PlayerPrefs.HasKey("haveEnergySleepNotif"))
            PlayerPrefs.SetInt("haveEnergySleepNotif", 0);

        if (!PlayerPrefs.HasKey("haveEnergyNoSleepNotif"))
            PlayerPrefs.SetInt("haveEnergyNoSleepNotif", 0);

        if (!PlayerPrefs.HasKey("haveHygieneNotif"))
            PlayerPrefs.SetInt("haveHygieneNotif", 0);

        if (!PlayerPrefs.HasKey("haveSatietyNotif"))
            PlayerPrefs.SetInt("haveSatietyNotif", 0);

        if (!PlayerPrefs.HasKey("haveOneDayNotif"))
            PlayerPrefs.SetInt("haveOneDayNotif", 0);

        if (!PlayerPrefs.HasKey("haveThreeDaysNotif"))
            PlayerPrefs.SetInt("haveThreeDaysNotif", 0);

        // Read after the default is written, so the key always exists here; with languageID 2 the
        // mood notification id is 102.
        languageID = PlayerPrefs.GetInt("languageId");

        if (PlayerPrefs.GetInt("enableNotification", 1) == 1)
        {
            // Each startup timer equals 30,240,000 s, which is not below the limit checked in
            // CreateNotification, so these skip the quiet-hours shift.
            CreateNotification(100 + languageID, 864000 * 35, 1, 1); //心情
            PlayerPrefs.SetInt("haveMoodNotif", 1);

            CreateNotification(200 + languageID, 864000 * 35, 2, 2); //精力
            PlayerPrefs.SetInt("haveEnergySleepNotif", 1);

            CreateNotification(300 + languageID, 864000 * 35, 3, 3); //精力
            PlayerPrefs.SetInt("haveEnergyNoSleepNotif", 1);

            CreateNotification(400 + languageID, 864000 * 35, 4, 4); //卫生
            PlayerPrefs.SetInt("haveHygieneNotif", 1);

            CreateNotification(500 + languageID, 864000 * 35, 5, 5); //饱食
            PlayerPrefs.SetInt("haveSatietyNotif", 1);

            CreateNotification(600 + languageID, 864000 * 35, 6, 6); //一天
            PlayerPrefs.SetInt("haveOneDayNotif", 1);

            CreateNotification(700 + languageID, 864000 * 35, 7, 7); //三天
            PlayerPrefs.SetInt("haveThreeDaysNotif", 1);

            // Each flag set above lets this call find and cancel the matching notification and
            // reset its flag to 0.
            CancelAllNotifications();

        }

        // From here on, pause callbacks act; any that arrive before Start has finished are
        // ignored.
        pauseAfterStart = true;
    }

    /*Метод паузы*/
    void OnApplicationPause(bool pause)
    {
        Debug.Log("pause:" + DateTime.Now);
        

        /*Вызовет Метод только после запуска игры*/
        // Coming back to the game clears what the pause scheduled, as a start does.
        if (pauseAfterStart && !pause)
        {
            CancelAllNotifications();
        }
        else if (pauseAfterStart && PlayerPrefs.GetInt("enableNotification", 1) == 1)
        {
            // Reached when the app is paused after Start. Each method cancels its category's
            // previous notification before scheduling again, so at most one per category is
            // pending.
            MoodNotification();  // MoodNotification 方法通知心情状态
            EnergyNotification(ParameterManager.Sleep); // EnergyNotification 方法通知精力状态
            HygieneNotification(); // HygieneNotification 方法通知卫生状态
            SatietyNotification(); // SatietyNotification 方法通知饱食等级
            OneDayNotification();  // OneDayNotification 方法创建通知
            ThreeDaysNotification(); // ThreeDaysNotification 创建通知
        }
        // Logs the pending flags of the stat categories after either branch has run.
        Debug.Log("save:" + PlayerPrefs.GetInt("haveMoodNotif"));
        Debug.Log("save:" + PlayerPrefs.GetInt("haveEnergySleepNotif"));
        Debug.Log("save:" + PlayerPrefs.GetInt("haveEnergyNoSleepNotif"));
        Debug.Log("save:" + PlayerPrefs.GetInt("haveHygieneNotif"));
        Debug.Log("save:" + PlayerPrefs.GetInt("haveSatietyNotif"));
    }

    /*При закрытии игры*/
    void OnApplicationQuit()
    {
        Debug.Log("quit:" + DateTime.Now);
        // Schedules the same set as a pause, but without the pauseAfterStart guard.
        if (PlayerPrefs.GetInt("enableNotification", 1) == 1)
        {
            MoodNotification();
            EnergyNotification(ParameterManager.Sleep);
            HygieneNotification();
            SatietyNotification();
            OneDayNotification();
            ThreeDaysNotification();
        }
    }

    public void MoodNotification()
    {
        // Cancelling first uses the current languageID to build the id, then the flag is cleared
        // so the cancel is not repeated.
        if (PlayerPrefs.GetInt("haveMoodNotif") == 1)
        {
            AndroidNotification.CancelNotification(100 + languageID);
            PlayerPrefs.SetInt("haveMoodNotif", 0);
        }
        // Needs Mood above 31 and a title at index 1. With Mood 50 the delay is 20 × 1000 = 20,000
        // s while sleeping and 20 × 333.333, about 6,666 s, while awake.
        if (ParameterManager.Mood > 31f && LanguageManager.textContainer.localNotificationTitles.Count > 1)
        {
            long timer;
            if (ParameterManager.Sleep)
            {
                timer = (long)((ParameterManager.Mood - 30) * 1000f);
            }
            else
            {
                timer = (long)((ParameterManager.Mood - 30) * 333.333f);
            }
            CreateNotification(100 + languageID, timer, 1, 1);
            PlayerPrefs.SetInt("haveMoodNotif", 1);
        }

    }

    public void EnergyNotification(bool sleep)
    {
        // Both energy categories are cleared first because only one of them is scheduled, chosen
        // by the sleep argument.
        if (PlayerPrefs.GetInt("haveEnergySleepNotif") == 1)
        {
            AndroidNotification.CancelNotification(200 + languageID);
            PlayerPrefs.SetInt("haveEnergySleepNotif", 0);
        }
        if (PlayerPrefs.GetInt("haveEnergyNoSleepNotif") == 1)
        {
            AndroidNotification.CancelNotification(300 + languageID);
            PlayerPrefs.SetInt("haveEnergyNoSleepNotif", 0);
        }
        if (sleep && ParameterManager.Energy < 99f && LanguageManager.textContainer.localNotificationTitles.Count > 2)
        {
            // With Energy 40 while sleeping the delay is 60 × 100 = 6,000 s; at 99 or more nothing
            // is scheduled.
            long timer = (long)((100 - ParameterManager.Energy) * 100);
            CreateNotification(200 + languageID, timer, 2, 2);
            PlayerPrefs.SetInt("haveEnergySleepNotif", 1);
        }
        else if (!sleep && ParameterManager.Energy > 31f && LanguageManager.textContainer.localNotificationTitles.Count > 3)
        {
            // With Energy 40 while awake the delay is 10 × 666.666, about 6,666 s; at 31 or less
            // nothing is scheduled.
            long timer = (long)((ParameterManager.Energy - 30) * 666.666f);
            CreateNotification(300 + languageID, timer, 3, 3);
            PlayerPrefs.SetInt("haveEnergyNoSleepNotif", 1);
        }

    }

    public void HygieneNotification()
    {
        if (PlayerPrefs.GetInt("haveHygieneNotif") == 1)
        {
            AndroidNotification.CancelNotification(400 + languageID);
            PlayerPrefs.SetInt("haveHygieneNotif", 0);
        }
        if (ParameterManager.Hygiene > 31f && LanguageManager.textContainer.localNotificationTitles.Count > 4)
        {
            // With Hygiene 50 the delay is 20 × 1000 = 20,000 s.
            long timer = (long)((ParameterManager.Hygiene - 30) * 1000f);
            CreateNotification(400 + languageID, timer, 4, 4);
            PlayerPrefs.SetInt("haveHygieneNotif", 1);
        }

    }

    public void SatietyNotification()
    {
        if (PlayerPrefs.GetInt("haveSatietyNotif") == 1)
        {
            AndroidNotification.CancelNotification(500 + languageID);
            PlayerPrefs.SetInt("haveSatietyNotif", 0);
        }
        if (ParameterManager.Satiety > 31f && LanguageManager.textContainer.localNotificationTitles.Count > 5)
        {
            long timer;
            // With Satiety 50 the delay is 20 × 625 = 12,500 s while sleeping and 20 × 200 = 4,000
            // s while awake.
            if (ParameterManager.Sleep)
            {
                timer = (long)((ParameterManager.Satiety - 30) * 625f);
            }
            else
            {
                timer = (long)((ParameterManager.Satiety - 30) * 200f);
            }
            CreateNotification(500 + languageID, timer, 5, 5);
            PlayerPrefs.SetInt("haveSatietyNotif", 1);
        }



    }

    public void OneDayNotification()
    {
        if (PlayerPrefs.GetInt("haveOneDayNotif") == 1)
        {
            AndroidNotification.CancelNotification(600 + languageID);
            PlayerPrefs.SetInt("haveOneDayNotif", 0);
        }
        // Scheduled regardless of any stat, as long as a title exists at index 6.
        if (LanguageManager.textContainer.localNotificationTitles.Count > 6)
        {
            // The first Now is read before the second, so the difference is at most 24 hours and
            // truncates to about 86,400 s, which is then subject to the quiet-hours shift.
            long timer = (long)(DateTime.Now.AddHours(24) - DateTime.Now).TotalSeconds;
            CreateNotification(600 + languageID, timer, 6, 6);
            PlayerPrefs.SetInt("haveOneDayNotif", 1);
        }

    }

    public void ThreeDaysNotification()
    {
        if (PlayerPrefs.GetInt("haveThreeDaysNotif") == 1)
        {
            AndroidNotification.CancelNotification(700 + languageID);
            PlayerPrefs.SetInt("haveThreeDaysNotif", 0);
        }

        if (LanguageManager.textContainer.localNotificationTitles.Count > 7)
        {
            // Same as the one-day reminder but about 259,200 s ahead.
            long timer = (long)(DateTime.Now.AddHours(72) - DateTime.Now).TotalSeconds;
            CreateNotification(700 + languageID, timer, 7, 7);
            PlayerPrefs.SetInt("haveThreeDaysNotif", 1);
        }
    }

    /// <summary>
    /// timer is in seconds from now. Any timer below 30,240,000 s that lands from 22:00 until
    /// 09:00 is moved to the next 09:00.
    /// </summary>
    public void CreateNotification(int id, long timer, int titleId, int textId)
    {
        Debug.Log("id notification:" + id);
        Debug.Log(timer);
        if (timer < 864000 * 35)
        {
            DateTime currentData = DateTime.Now;
            Debug.Log("currentDate: " + currentData);
            DateTime recievingDate = currentData.AddSeconds(timer);
            Debug.Log("recievingDate: " + recievingDate);

            // Example: at 20:00 with a timer of 3 h, delivery falls at 23:00, so the timer becomes
            // the span to 09:00 the next day, 13 h or 46,800 s. At 23:30 with 3 h, delivery falls
            // at 02:30, and the timer becomes the span to 09:00 that morning, 9.5 h or 34,200 s.
            if (recievingDate.Hour >= 22 || recievingDate.Hour < 9)
            {
                // 09:00 on the same calendar day as the delivery; a late-evening delivery takes the
                // next day's, which the next check handles.
                DateTime currectDate = new DateTime(recievingDate.Year, recievingDate.Month, recievingDate.Day, 9, 0, 0);
                Debug.Log("currectDate: " + currectDate);
                timer = (long)(currectDate - currentData).TotalSeconds;
                if (recievingDate.Hour >= 22)
                {
                    // 23:00 on any day becomes 09:00 of the day after. An early-morning delivery
                    // still uses the same morning.
                    timer = (long)(currectDate.AddDays(1) - currentData).TotalSeconds;
                    Debug.Log("currectCurrectDate: " + currectDate.AddDays(1));
                }
            }
        }

        Debug.Log(timer);

        Debug.Log("notification will be message: " + DateTime.Now.AddSeconds(timer));

        // titleId and textId index localNotificationTitles and localNotificationTexts; the other
        // arguments go to the plugin unchanged.
        AndroidNotification.SendNotification(id, timer, LanguageManager.textContainer.localNotificationTitles[titleId], LanguageManager.textContainer.localNotificationTexts[textId], string.Empty, Color.clear, true, AndroidNotification.NotificationExecuteMode.Inexact, true, 2, true, 0, 300);
    }


    /// <summary>
    /// Static so that Start can call it; it uses the static languageID and cancels only categories
    /// whose flag is 1, clearing each flag.
    /// </summary>
    public static void CancelAllNotifications()
    {
        if (PlayerPrefs.GetInt("haveMoodNotif") == 1)
        {
            AndroidNotification.CancelNotification(100 + languageID);
            PlayerPrefs.SetInt("haveMoodNotif", 0);
        }
        if (PlayerPrefs.GetInt("haveEnergySleepNotif") == 1)
        {
            AndroidNotification.CancelNotification(200 + languageID);
            PlayerPrefs.SetInt("haveEnergySleepNotif", 0);
        }
        if (PlayerPrefs.GetInt("haveEnergyNoSleepNotif") == 1)
        {
            AndroidNotification.CancelNotification(300 + languageID);
            PlayerPrefs.SetInt("haveEnergyNoSleepNotif", 0);
        }
        if (PlayerPrefs.GetInt("haveHygieneNotif") == 1)
        {
            AndroidNotification.CancelNotification(400 + languageID);
            PlayerPrefs.SetInt("haveHygieneNotif", 0);
        }
        if (PlayerPrefs.GetInt("haveSatietyNotif") == 1)
        {
            AndroidNotification.CancelNotification(500 + languageID);
            PlayerPrefs.SetInt("haveSatietyNotif", 0);
        }
        if (PlayerPrefs.GetInt("haveOneDayNotif") == 1)
        {
            AndroidNotification.CancelNotification(600 + languageID);
            PlayerPrefs.SetInt("haveOneDayNotif", 0);
        }
        if (PlayerPrefs.GetInt("haveThreeDaysNotif") == 1)
        {
            AndroidNotification.CancelNotification(700 + languageID);
            PlayerPrefs.SetInt("haveThreeDaysNotif", 0);
        }
    }
}
