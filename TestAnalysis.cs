using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class TestAnalysis : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Sends one event with fixed sample values, only on keypad Enter.
		if (Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			string eventname = "GameOver";
			Dictionary<string, object> eventData = new Dictionary<string, object>();
			eventData.Add("Time", 100f);
			eventData.Add("Star", 3);
			Analytics.CustomEvent(eventname, eventData);
		}
	}
}
