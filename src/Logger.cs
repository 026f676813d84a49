/*
 * Keeps the latest three log messages in a static list shared by all callers and shows them one
 * per line in a child text. The text's visibility follows the ShowLog preference.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SecPlayerPrefs;

public class Logger : MonoBehaviour {

	static List<string> logMsg = new List<string>();

	private const int logLimit = 3;
	public static Text logText;

	void Awake(){
		logText = GetComponentInChildren<Text>();
		UpdateVisibility();
	}

	void OnEnable(){
		logText = GetComponentInChildren<Text>();
		UpdateVisibility();
	}

	public static void UpdateVisibility(){
		bool showLog = SecurePlayerPrefs.GetBool("ShowLog");
		// logText must already have been assigned by Awake or OnEnable before this runs.
		logText.enabled = showLog;
		AddLogMsg("event:Log_Enabled:" + showLog);
	}

	public static void AddLogMsg(string msg){
		logMsg.Add(msg);
		// Adding a fourth message drops the oldest one.
		if(logMsg.Count > logLimit){
			logMsg.RemoveAt(0);
		}
		UpdateLog();
	}

	private static void UpdateLog(){
		string allMessages = string.Empty;

		if(logMsg.Count > 0){
			for(int i = 0;i < logMsg.Count;i++){
				allMessages = allMessages + "\n" + logMsg[i];
			}
		}

		// Messages are still stored while no text is assigned, and they appear once one is.
		if(logText != null){
			logText.text = "Log:" + allMessages;
		}
	}
}
