/*
 * Shows an on-screen debug log. The static Log call finds or spawns the tagged logging panel and
 * queues numbered entries. Each frame, Update writes all queued entries into the child label, then
 * drops entries older than visibleTime seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

[AddComponentMenu("GameUtil/Logger")]
public class Logger : MonoBehaviour
{
	static GameObject debuggingPanel;
	public float visibleTime = 1;
	List<LoggingData> loggingList = new List<LoggingData>();
	UILabel scrollingText;
	private long index = 0;

    private class LoggingData
	{
		public float time;
		public long index;
		public string text;
	}

	void Start()
	{
		scrollingText = this.GetComponentInChildren<UILabel>();
	}

	/// <summary>
	/// Each entry is shown for at least one frame before it is pruned. An empty list turns the
	/// panel off until the next Log call re-enables it.
	/// </summary>
	void Update()
	{
		if( loggingList.Count == 0 )
		{
			this.gameObject.GetComponent<UIPanel>().enabled = false;
			return;
		}

		this.enabled = true;

		StringBuilder sb = new StringBuilder();
		foreach( LoggingData data in loggingList )
		{
			sb.AppendLine(string.Format("{0} {1}", data.index, data.text));
		}
		scrollingText.text = sb.ToString();

		loggingList = loggingList.FindAll((LoggingData data)=>
		{
			return Time.time < data.time + visibleTime;
		});
	}

	/// <summary>
	/// Spawns the panel under the RootPanel object when no object tagged Logger exists. The index
	/// counter lives on that Logger, so numbering restarts whenever a new panel is created.
	/// </summary>
	public static void Log( string text )
	{
		GameObject debuggingPanel = GameObject.FindGameObjectWithTag("Logger");
		if(debuggingPanel == null)
		{
			debuggingPanel = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.DebuggingPanel.transform);
			debuggingPanel.transform.parent = GameObject.FindGameObjectWithTag("RootPanel").transform;
		}

		debuggingPanel.GetComponent<UIPanel>().enabled = true;
		Logger logger = debuggingPanel.GetComponentInChildren<Logger>();

		LoggingData data = new LoggingData()
		{
			text = text,
			time = Time.time,
			index = ++logger.index,
		};

		logger.loggingList.Add(data);
	}
}
