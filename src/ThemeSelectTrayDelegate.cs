/*
 * Keeps the chosen theme of a rotating tray in PlayerPrefs, turning the tray to face it and
 * highlighting its textures. TrayMenu reports taps to trayMenuCallBack, which rotates on arrows,
 * switches themes once ThemePurchased exists, and otherwise starts an in-app purchase. The
 * purchase answer arrives later through ExternalInterfaceHandler and stores the purchase flags.
 */
using UnityEngine;

public class ThemeSelectTrayDelegate : MonoBehaviour {

	public TrayMenu mTrayMenu;
	public ChangeTexture [] _selectArray;
	public ChangeTexture [] _buttonArray;
	/// <summary>
	/// Current theme index, also used to index both texture arrays; starts at 0.
	/// </summary>
	int miThemeSelected;

	
	void Start () {

		mTrayMenu = gameObject.GetComponent<TrayMenu>();
		mTrayMenu.CallBack = new TrayMenu.objectSelectedCallBack(trayMenuCallBack);

		if (PlayerPrefs.HasKey("ThemeSelected")) {

			miThemeSelected = PlayerPrefs.GetInt("ThemeSelected");
			// Each theme takes an equal slice of the circle: with five entries, theme 2 turns the
			// tray 144 degrees.
			float angle = (360.0f / _selectArray.Length) * miThemeSelected;
			transform.gameObject.transform.eulerAngles = new Vector3(0.0f,angle,0.0f);

		} else{

			// No key yet, so the default 0 is saved for later reads.
			PlayerPrefs.SetInt("ThemeSelected", miThemeSelected);
			transform.gameObject.transform.eulerAngles = new Vector3(0.0f,0.0f,0.0f);
		}


	}


	/// <summary>
	/// Unlike Start, also calls setSelectedAs so the highlights match the stored theme.
	/// </summary>
	void OnEnable()
	{
		
		
		if (PlayerPrefs.HasKey("ThemeSelected")) {
			
			miThemeSelected = PlayerPrefs.GetInt("ThemeSelected");
			float angle = (360.0f / _selectArray.Length) * miThemeSelected;
			transform.gameObject.transform.eulerAngles = new Vector3(0.0f,angle,0.0f);
			setSelectedAs(miThemeSelected);
			
		} else{
			
			PlayerPrefs.SetInt("ThemeSelected", miThemeSelected);
			transform.gameObject.transform.eulerAngles = new Vector3(0.0f,0.0f,0.0f);
			setSelectedAs(miThemeSelected);
		}
	}

	void trayMenuCallBack(string objectSelected){
		
		bool bPurchased = false;
		
		if (PlayerPrefs.HasKey("ThemePurchased"))
			bPurchased = true;	
		
		if(!bPurchased){
			
			// Before purchase, Theme1 taps do nothing, and every other tap, arrows included,
			// starts a purchase.
			if(objectSelected!="Theme1"){
				purchaseTheme();
			}
			return;
		}
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "ThemeSelect", null);
		
		
		
		// Tapping the theme already selected matches no branch, so nothing plays or is saved.
		if (objectSelected == "Theme1"&&miThemeSelected!=0) {
			audio.PlayOneShot(audio.clip);
			PlayerPrefs.SetInt("ThemeSelected", 0);
			setSelectedAs(0);
		} else if (objectSelected == "Theme2"&&miThemeSelected!=1) {
			audio.PlayOneShot(audio.clip);
			PlayerPrefs.SetInt("ThemeSelected", 1);
			setSelectedAs(1);
			
		} else if (objectSelected == "Theme3"&&miThemeSelected!=2) {
			audio.PlayOneShot(audio.clip);
			PlayerPrefs.SetInt("ThemeSelected", 2);
			setSelectedAs(2);
			
		} else if (objectSelected == "Theme4"&&miThemeSelected!=3) {
			audio.PlayOneShot(audio.clip);
			PlayerPrefs.SetInt("ThemeSelected", 3);
			setSelectedAs(3);
			
		} else if (objectSelected == "Theme5"&&miThemeSelected!=4) {
			audio.PlayOneShot(audio.clip);
			PlayerPrefs.SetInt("ThemeSelected", 4);
			setSelectedAs(4);
			
		}else if (objectSelected == "ArrowLeft"){
			
			GetComponent<TrayMenu>().rotateLeft();
			
		}else if (objectSelected == "ArrowRight"){
			
			
			GetComponent<TrayMenu>().rotateRight();
			
		}
	}
	
	/// <summary>
	/// Clears every entry in both arrays, then lights the one at selected, so both arrays need an
	/// entry per theme index.
	/// </summary>
	void setSelectedAs(int selected){
		
		miThemeSelected = selected;
		
		for(int i=0;i<_selectArray.Length;i++){
			_selectArray[i].setSelected(false);
		}
		
		for(int i=0;i<_buttonArray.Length;i++){
			_buttonArray[i].setSelected(false);
		}
		
		_selectArray[selected].setSelected(true);
		_buttonArray[selected].setSelected(true);
		
	}
	
	
	
	
	void purchaseTheme(){
		
		// The callback is kept under InAppNonConsumable_3, replacing any earlier one for this
		// purchase.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppNonConsumable, "3", onPurchaseCarComplete);
		
	}
	
	void onPurchaseCarComplete(eEXTERNAL_REQ_TYPE eRequestType, string strRequestedData, string result)
	{
		
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "ThemePurchase", null);
		
		// Results other than "true" or ones starting with Restore store nothing.
		if(result=="true"){
			
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "ThemePurchase", null);
			
			PlayerPrefs.SetInt("ThemePurchased", 1);
		}else if(result.StartsWith("Restore")){
			
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.GoogleAnalyticsEvent, "ThemePurchaseRestore", null);
			
			bool bPurchased = false;
			
			// Restore results list ids after a leading word: Restore_1_3 sets RemovedAds and
			// ThemePurchased.
			string [] arRes = result.Split('_');
			for(int i = 1; i<arRes.Length; i++){
				if(arRes[i]=="3"){
					bPurchased = true;
				}else if(arRes[i]=="1"){
					PlayerPrefs.SetInt("RemovedAds", 1);
				}else if(arRes[i]=="2"){
					PlayerPrefs.SetInt("BoughtCar1", 1);
				}
			}
			if(bPurchased){
				
				PlayerPrefs.SetInt("ThemePurchased", 1);
				
			}
			
		}
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
