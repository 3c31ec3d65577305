/*
 * Keeps the run's score and shows it in a TextMesh, and spawns floating score labels. At the end
 * of a run it sends the score out and inserts it into a ten-slot high-score table in PlayerPrefs.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {
	
	public GameObject _TextObject;
	public int _Score = 0;
	public Camera _MainCamera;
	public GameObject _ScoreIndicatorPrefab;
	public Equalizer _Equalizer;
	
	int miDifficulty;
	
	// Use this for initialization
	void Start () {
		miDifficulty = PlayerPrefs.GetInt("Difficulty");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void addScore(int pScore) {
		// The total never drops below 0, so a penalty larger than the score resets it to 0.
		if(_Score + pScore < 0) {
			_Score = 0;
		}
		else {
			_Score += pScore;
		}
 		
		if(_TextObject != null) {
			_TextObject.GetComponent<TextMesh>().text = "" + _Score;
		}
	}
	
	public void doAnimatedText(string pPoints, Color pTextColor, Vector3 pos) {
		GameObject lIndicator;
		lIndicator = Instantiate(_ScoreIndicatorPrefab,
								  _MainCamera.transform.position + pos,
								  Quaternion.identity) as GameObject;
		if(_MainCamera != null) {
			lIndicator.transform.parent = _MainCamera.transform;
			lIndicator.GetComponent<TextMesh>().text = pPoints;
			lIndicator.GetComponent<TextMesh>().renderer.material.color = pTextColor;
		}
	}
	
	
	
	public void saveScoreForTrack() {
		int lScore = _Score;
		if (lScore == 0) {
			return;
		}
		
		string lTempScore = "" + lScore;
		string lDiff = ""+(miDifficulty+1);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score, lTempScore, null);
		string lSongName = _Equalizer.GetSongName();
		
		int lRank = 11;
		bool found = false;
		// Slots hold scores from best to worst and unset slots read as 0, so the first slot whose
		// score this one meets or beats is its rank; ties go above the older entry.
		for( int i = 1; i <= 10; ++i ) {
			int lSlotScore = PlayerPrefs.GetInt("HighScoreValue_"+i);
			if( lScore >= lSlotScore && !found ) {
				found = true;
				lRank = i;
				break;
			}
		}
		
		if(found && lRank <= 10) {
			// Shifts the entries from the rank downward by one and drops slot 10; e.g. 500, 300,
			// 100 with a new 300 becomes 500, 300 (new), 300, 100.
			for(int i = 10; i > lRank; i--) {
				string lMovedTrack = PlayerPrefs.GetString("HighScoreTrack_"+(i-1));
				int lMovedScore = PlayerPrefs.GetInt("HighScoreValue_"+(i-1));
				PlayerPrefs.SetString("HighScoreTrack_"+i, lMovedTrack);
				PlayerPrefs.SetInt("HighScoreValue_"+i, lMovedScore);
			}
			PlayerPrefs.SetString("HighScoreTrack_"+lRank, lSongName);
			PlayerPrefs.SetInt("HighScoreValue_"+lRank, lScore);
			PlayerPrefs.Save();
		}
			
	}
}
