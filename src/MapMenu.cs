/*
 * Restores the highest completed level from PlayerPrefs and reveals the map up to it. Start picks
 * the level from the inspector value, the saved value or a reset. AdjustPhotos unlocks photos and
 * pushpins up to that level. NewLevelOpened then plays a one-time fade and firework when a
 * PlayerPrefs flag asks for it.
 */
using UnityEngine;
using System;

public class MapMenu : MonoBehaviour
{

	public int lastCompletedLevel;
	public bool reset;
	public bool useEditorValue;	
	public GameObject photos;
	public GameObject pushpins;
	public ParticleSystem fireWork;
	public Transform[] fireWorkLocations;

	private void Start ()
	{	
		
		if (useEditorValue) {
			PlayerPrefs.SetInt("LastCompletedLevel",lastCompletedLevel);			
		} else {

			if (PlayerPrefs.HasKey("LastCompletedLevel")) {
				lastCompletedLevel = PlayerPrefs.GetInt("LastCompletedLevel");
			}
		
			if (reset) {
				lastCompletedLevel = 0;			
				PlayerPrefs.SetInt("LastCompletedLevel",0);
			}

		}


		AdjustPhotos();

	}
	
	private void Update ()
	{
		
	}
	
	public void AdjustPhotos() {

		// The bound is inclusive, so lastCompletedLevel 2 unlocks children 0, 1 and 2 and names
		// their pins "1g", "2g" and "3g"; an index past the child count throws and is swallowed.
		for (int i=0;i<=lastCompletedLevel;i++) {
			try {
			photos.GetComponentsInChildren<UISprite>()[i].enabled = true;
			photos.GetComponentsInChildren<Collider2D>()[i].enabled = true;
			pushpins.GetComponentsInChildren<UISprite>()[i].spriteName = (i+1).ToString()+"g";
			} catch(Exception) {
				
			}
		}

		NewLevelOpened();
		
	}	

	public void NewLevelOpened() {
		try {
		if   (PlayerPrefs.HasKey("SaluteOnNewLevel") && PlayerPrefs.GetString("SaluteOnNewLevel") == "True") {
			
			// The flag is cleared before the effects play, so the salute runs only once for each
			// newly opened level.
			PlayerPrefs.SetString("SaluteOnNewLevel","False");
			
			photos.GetComponentsInChildren<TweenAlpha>()[lastCompletedLevel].PlayForward();
			fireWork.gameObject.SetActive(true);
			fireWork.transform.localPosition = fireWorkLocations[lastCompletedLevel].localPosition;	
			
			fireWork.Play();	
		}
		} catch(Exception) {
			
		}	
	}	

	public void PutPicToFrame(UITexture frame, GameObject pic) {
		frame.mainTexture = Resources.Load<Texture>("Polaroids/"+pic.name);
	}
		
	public void Play()  {
    }

	
}
