/*
 * On load, if PlayerPrefs holds "True" under "ToOffice", hides the start menu and logo, activates
 * the office and sound manager, and makes the office the current location.
 */
using UnityEngine;

public class ToOffice : MonoBehaviour {

	public GameObject startMenu;
	public GameObject office;
	public GameObject soundsManager;
    public LocationsManager locationManager;
    public GameObject logo;
    
    void Awake()
	{
		if (PlayerPrefs.HasKey("ToOffice") && PlayerPrefs.GetString("ToOffice") == "True")
		{
			office.SetActive(true);
			soundsManager.SetActive(true);
			startMenu.SetActive(false);
            logo.SetActive(false);
            locationManager.currentLocation = office.GetComponent<Location>();            
		}
	}

	void Start () {
	
	}
	void Update () {
	
	}
}
