/*
 * Debug overlay that draws IMGUI buttons. They log the files in the persistent data folder, add to
 * the user's todayConquestScore, and show a Unity Ads or AdColony video. Helper methods also
 * delete .mp4 files, refresh the rank UI and bulk-fill rank data.
 */
using UnityEngine;
using System.IO;

public class FileTestManager : MonoBehaviour {
	string dirPath;
	Rect rect = new Rect();

	// Use this for initialization
	void Start () {
		dirPath = Application.persistentDataPath;
		
		this.rect.x = 20;
		this.rect.y = Screen.height / 10;
		this.rect.width = Screen.width * 0.3f;
		this.rect.height = Screen.height * 0.1f * 2/3f;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnGUI()
	{
		// Button size comes from Start, and y is reset each frame and stepped down by the height
		// plus 10 pixels per button. On a 1000 px tall screen, buttons are about 66.7 px high, the
		// first at y 100 and the next at about 176.7.
		rect.y = Screen.height / 10;
		if (GUI.Button(rect,"Show"))
			ShowDir();
		rect.y += rect.height + 10;
		if (GUI.Button(this.rect, "TodayConquestScore + 1"))
			AddTodayConquestScore (1);
		rect.y += rect.height + 10;
		if (GUI.Button(this.rect, "TodayConquestScore + 10"))
			AddTodayConquestScore (10);
		rect.y += rect.height + 10;
		if (GUI.Button(this.rect, "TodayConquestScore + 100"))
			AddTodayConquestScore (100);
		rect.y += rect.height + 10;
		if (GUI.Button(this.rect, "UnityAd"))
			UnityAdsHelper.ShowAd("reward", true);
		rect.y += rect.height + 10;
		if (GUI.Button(this.rect, "AdColony!"))
			AdColonySupportMgr.ShowVideo();
	}

	void ShowDir()
	{
		Debug.Log("Check dir : "+dirPath);
		if(Directory.Exists(dirPath))
		{
			string infoString = "-----------------------------------\n";
			
			Debug.Log ("file dir exists!");
			
			DirectoryInfo sourceDir = new DirectoryInfo(dirPath);
			
			int i =0;
			// Lists the name, byte length and creation time of each top-level file; subfolders are
			// not entered.
			foreach(FileInfo file in sourceDir.GetFiles())
			{
				i++;
				
				infoString += "["+i+"] "+file.Name+"     "+file.Length+"     "+file.CreationTime+"\n";
			}
			
			infoString += "-----------------------------------";
			Debug.Log(infoString);
		}
	}
	
	void DeleteMP4()
	{
		if(Directory.Exists(dirPath))
		{
			DirectoryInfo sourceDir = new DirectoryInfo(dirPath);
			foreach(FileInfo file in sourceDir.GetFiles())
			{
				if(file.Extension.Equals(".mp4"))
				{
					Debug.Log("delect : "+file.Name);
					
					string path = dirPath+"/"+file.Name;
					File.Delete(path);
				}
			}
		}
	}

	void Refresh()
	{
		if(null != RankUI.Instance)
		   RankUI.Instance.Refresh();
	}

	void AddRankData()
	{
		RankCache rc = DataClass.Instance.userData.rankCache;
		Debug.Log("rankCache[3].Count : "+rc.rankCache[3].Count);
			// Adds 100000 entries to rank list 3, with ids from 1000 and scores counting down from
			// 1000000, and logs the count before and after.
			for(int i = 0 ; i < 100000 ; i++)
			{
				rc.AddRankData(3,1000 + i, 1000000 - i,"tester_"+i);
			}
		Debug.Log("rankCache[3].Count : "+rc.rankCache[3].Count);
	}

	private void AddTodayConquestScore(int add)
	{
		UserData ud = DataClass.Instance.userData;
		ud.todayConquestScore += add;
	}
}
