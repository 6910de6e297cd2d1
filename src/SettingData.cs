/*
 * Singleton component that holds the game settings, loads them from PlayerPrefs whenever it is
 * enabled, and writes them back on SaveSetting. Loading falls back to a default for each missing
 * key. It then applies language, vSync, frame rate, music volume and background running to the
 * engine.
 */
using UnityEngine;

public class SettingData : MonoBehaviour
{

	//소셜 로그인
	public int socialLogin = 0;

	/// <summary>
	/// Set by the first instance that survives Awake.
	/// </summary>
	static public SettingData Instance;

	//이벤트
	public DCAction<string> OnSettingChange;

	//설정
	public float musicVolume = 1f;
	public float effectVolume = 1f;
	public int fps = 60;
	public string controlType = "drag";
	public int tipEnable = 1;
	public int vSyncEnable = 1;
	public string language = "english";
	public float sensitive = 0.5f;
	public float autoSaveTime = 5f;
	public int rankDisplay = 1;
	public int rankDisplayType = 1;
	public int autoBattleTimer = 1;

	// Use this for initialization
	void Awake ()
	{
		// Keeps only the first instance, and none at all until StartFlag.isStart is true; later or
		// early copies destroy their GameObject.
		if (null != Instance || !StartFlag.isStart) {
			Destroy (gameObject);
			return;
		}
		Instance = this;
	}

	/// <summary>
	/// A saved language key wins. Otherwise a Korean or Japanese system language maps to its name,
	/// and anything else maps to english.
	/// </summary>
	static public string GetLanCodeAtAppStart ()
	{
		string _language = "english";
		switch (Application.systemLanguage) {
		case SystemLanguage.Korean :
			_language = "korean";
			break;
		case SystemLanguage.Japanese:
			_language = "japanese";
			break;
		}
		
		return PlayerPrefs.HasKey ("language") ? PlayerPrefs.GetString ("language") : _language;
	}

	public void LoadSetting ()
	{
		string _language = "english";
		switch (Application.systemLanguage)
		{
		case SystemLanguage.Korean :
			_language = "korean";
			break;
		case SystemLanguage.Japanese:
			_language = "japanese";
			break;
		}

		musicVolume = PlayerPrefs.HasKey ("musicVolume") ? PlayerPrefs.GetFloat ("musicVolume") : 1;
		effectVolume = PlayerPrefs.HasKey ("effectVolume") ? PlayerPrefs.GetFloat ("effectVolume") : 1;
		fps = PlayerPrefs.HasKey ("fps") ? PlayerPrefs.GetInt ("fps") : 60;
		tipEnable = PlayerPrefs.HasKey ("tipEnable") ? PlayerPrefs.GetInt ("tipEnable") : 1;
		vSyncEnable = PlayerPrefs.HasKey ("vSyncEnable") ? PlayerPrefs.GetInt ("vSyncEnable") : 1;
		controlType = PlayerPrefs.HasKey ("controlType") ? PlayerPrefs.GetString ("controlType") : "drag";
		// language always comes from GetLanCodeAtAppStart, so the system language decides only
		// until a language has been saved.
		language = GetLanCodeAtAppStart ();
		sensitive = PlayerPrefs.HasKey ("sensitive") ? PlayerPrefs.GetFloat ("sensitive") : 0.5f;
		socialLogin = PlayerPrefs.HasKey ("socialLogin") ? PlayerPrefs.GetInt ("socialLogin") : 0;
		autoSaveTime = PlayerPrefs.HasKey ("autoSaveTime") ? PlayerPrefs.GetFloat ("autoSaveTime") : 5;
		rankDisplay = PlayerPrefs.HasKey ("rankDisplay") ? PlayerPrefs.GetInt ("rankDisplay") : 1;
		autoBattleTimer = PlayerPrefs.HasKey ("autoBattleTimer") ? PlayerPrefs.GetInt ("autoBattleTimer") : 1;
		// The default here is 3, while the field initializer uses 1.
		rankDisplayType = PlayerPrefs.HasKey ("rankDisplayType") ? PlayerPrefs.GetInt ("rankDisplayType") : 3;

		Localization.language = language;

		// The engine gets vSyncCount 1 and 30 frames per second here, whatever the loaded
		// vSyncEnable and fps hold.
		QualitySettings.vSyncCount = 1;
		Application.targetFrameRate = 30;

		// Music is either on or off: any nonzero saved volume, such as 0.4, is passed as 1.
		MusicManager.setVolume (musicVolume == 0f ? 0f : 1f, 0);

		Application.runInBackground = false;
	}

	/// <summary>
	/// Sets every key that LoadSetting reads, so saving and then loading restores each field.
	/// </summary>
	public void SaveSetting ()
	{
		PlayerPrefs.SetFloat ("musicVolume", musicVolume);
		PlayerPrefs.SetFloat ("effectVolume", effectVolume);
		PlayerPrefs.SetInt ("fps", fps);
		PlayerPrefs.SetInt ("tipEnable", tipEnable);
		PlayerPrefs.SetInt ("vSyncEnable", vSyncEnable);
		PlayerPrefs.SetString ("controlType", controlType);
		PlayerPrefs.SetString ("language", language);
		PlayerPrefs.SetFloat ("sensitive", sensitive);
		PlayerPrefs.SetInt ("socialLogin", socialLogin);
		PlayerPrefs.SetFloat ("autoSaveTime", autoSaveTime);
		PlayerPrefs.SetInt ("rankDisplay", rankDisplay);
		PlayerPrefs.SetInt ("rankDisplayType", rankDisplayType);
		PlayerPrefs.SetInt ("autoBattleTimer", autoBattleTimer);
	}

	/// <summary>
	/// Runs every time the component is enabled, so re-enabling it reloads PlayerPrefs and
	/// overwrites unsaved field changes.
	/// </summary>
	void OnEnable ()
	{
		LoadSetting ();
	}
}
