/*
 * Sends custom analytics events. On Start it starts the SDK and posts a StartGame event with the
 * local date and time, and when the component is disabled it posts how long the game ran. Both
 * Analytics overloads forward to UnityAnalytics.CustomEvent, the single-pair one after wrapping
 * its key and value in a one-entry dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Cloud.Analytics;

public class AnalyticsManager : MonoBehaviour {
    public static AnalyticsManager Instance = null;
    /// <summary>
    /// Time.time taken in StartGame; EndGame measures the session from it.
    /// </summary>
    private float _startGameTime;
    void OnEnable()
	{
        Instance = this;
	}

    // Use this for initialization
    void Start()
    {
        UnityAnalytics.StartSDK("YOUR_UNITY_ANALYTICS_PROJECT_ID");
        this.StartGame();
    }

    public void Analytics(string eventName, string key, object value)
    {
        UnityAnalytics.CustomEvent(eventName, ComputeValues(key, value));
    }

    public void Analytics(string eventName, IDictionary<string, object> eventData)
    {
        UnityAnalytics.CustomEvent(eventName, eventData);
    }

    public void StartGame()
    {
        _startGameTime = Time.time;
        Dictionary<string, object> startParameters = new Dictionary<string, object>();
        startParameters.Add("Year", DateTime.Now.Year);
        startParameters.Add("Month", DateTime.Now.Month);
        startParameters.Add("Day", DateTime.Now.Day);
        startParameters.Add("Hour", DateTime.Now.Hour);
        startParameters.Add("Minute", DateTime.Now.Minute);
        startParameters.Add("DayOfWeek", DateTime.Now.DayOfWeek.ToString());
        Analytics("StartGame", startParameters);
         
    }

    public void EndGame()
    {
        // The elapsed seconds are truncated to an int: 3725.8 seconds gives Hours 1, Minutes 2 and
        // TotalHours about 1.035. Hours and Minutes are components, so a session over a day also
        // reports Days alongside them.
        TimeSpan duration = new TimeSpan(0, 0, (int)(Time.time - _startGameTime));

        Dictionary<string, object> durationParameters = new Dictionary<string, object>();
        durationParameters.Add("Days", duration.Days);
        durationParameters.Add("Hours", duration.Hours);
        durationParameters.Add("Minutes", duration.Minutes);
        durationParameters.Add("TotalHours", duration.TotalHours);

        Analytics("GameDuration", durationParameters);
    }

    /// <summary>
    /// Runs whenever this component is disabled; the quit hook below disables it, so quitting sends
    /// the duration once.
    /// </summary>
    void OnDisable()
    {
        EndGame();
    }

    void OnApplicationQuit()
    {
        enabled = false;
    }

    private Dictionary<string, object> ComputeValues(string key, object value)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        // Duplicate keys cannot occur here, since the dictionary is new and holds one entry.
        data.Add(key, value);

        return data;
    }
}
