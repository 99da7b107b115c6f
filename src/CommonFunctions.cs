/*
 * Small one-argument helpers that scene events can call to toggle components, colliders and
 * objects, load a level, swap textures, open external pages, spawn a shop and leave a level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CommonFunctions : MonoBehaviour
{
	public CommonFunctions()
	{
	}

	public void EnableComponent(Behaviour component)
	{
		component.enabled = true;
	}

	public void EnableCollider(Collider collider)
	{
		// A null collider is ignored here and in the 2D variants; the component and
		// DisableCollider helpers use their argument directly.
		if (collider != null)
		{
			collider.enabled = true;
		}
	}

	public void EnableCollider2D(Collider2D collider)
	{
		if (collider != null)
		{
			collider.enabled = true;
		}
	}

	public void DisableCollider2D(Collider2D collider)
	{
		if (collider != null)
		{
			collider.enabled = false;
		}
	}

	public void DisableComponent(Behaviour component)
	{
		component.enabled = false;
	}

	public void DisableCollider(Collider collider)
	{
		collider.enabled = false;
	}

	public void NameToLog(GameObject obj)
	{
		Debug.Log(obj.name);
	}

	public void LoadLevel(UILabel level)
	{
		// The label text is appended to "Level ", so text "3" loads the scene named "Level 3".
		SceneManager.LoadScene("Level " + level.text);
	}

	public void DestroyGameObject(GameObject obj)
	{
		Debug.Log(obj.name + " object has been destroyed");
		// Unity destroys the object after the current frame, so it still exists for the rest of
		// this call.
		Destroy(obj);
	}

	public void DestroyComponent(Component comp)
	{
		Debug.Log(comp.name + " " + comp.ToString() + " component has been destroyed");
		Destroy(comp);
	}

	public void SwitchTexture(UITexture recepient, UITexture donor)
	{
		recepient.mainTexture = donor.mainTexture;
	}

	public void SetTexture(UITexture uitexture, Texture texture)
	{
		uitexture.mainTexture = texture;
	}

	/// <summary>
	/// Waits a fixed 6.5 seconds for the animation to run, then hides it and brings the button back
	/// through its InteractableArea fade and colliders.
	/// </summary>
	IEnumerator Play(GameObject animation, GameObject button)
	{
		yield return new WaitForSeconds(6.5f);
		animation.SetActive(false);
		button.GetComponent<InteractableArea>().FadeIn();
		button.GetComponent<InteractableArea>().ActivateColliders();
	}

	public void PlayCaseta(GameObject animation, GameObject button)
	{
		// The object is activated before Play, and the coroutine runs on this component, so the
		// button only comes back while this object stays active.
		animation.SetActive(true);
		animation.GetComponent<UISpriteAnimation>().Play();
		StartCoroutine(Play(animation, button));
	}

	public void ActivateGameObject(GameObject obj)
	{
		obj.SetActive(true);
	}

	public void DeactivateGameObject(GameObject obj)
	{
		obj.SetActive(false);
	}

	public void OnFacebookCliked()
	{
		// These three handlers only hand a fixed address to the platform to open.
		Application.OpenURL("https://www.facebook.com/Meltevio-Developers-Inc/?ref=settings");
	}

	public void OnMoreGamesClicked()
	{
		Application.OpenURL("market://search?q=meltevio%20developers%20games&c=apps&hl=eng");
	}

	public void OnRemoveAdsClicked()
	{
		Application.OpenURL("market://details?id=com.meltevio.detective_story_adfree");
	}

	public void CreateShop(GameObject shopPrefab)
	{
		Shop s = NGUITools.AddChild(gameObject, shopPrefab).GetComponent<Shop>();
		// Moves the new shop 2 units along local z from where AddChild placed it.
		s.transform.localPosition += new Vector3(0, 0, -2);
	}

	public void Exit()
	{
		Shop.Instance.gameObject.SetActive(false);
		// Turns off every 2D collider under the item level manager that GetComponentsInChildren
		// returns, so nothing can be tapped while the exit fade plays.
		foreach (Collider2D collider2D in ItemLevelManager.Instance.GetComponentsInChildren<Collider2D>())
		{
			collider2D.enabled = false;
		}
		LevelLoader.Instance.GetComponent<TweenAlpha>().PlayForward();
		// GameObject.Find only finds active objects, so these three effects must be active here or
		// Find returns null and SetActive throws.
		GameObject.Find("Effect 1Mg").SetActive(false);
		GameObject.Find("Effect 2Mg").SetActive(false);
		GameObject.Find("Effect 3Mg").SetActive(false);
		SaveAndExit.Instance.gameObject.SetActive(false);
		SoundsManager.Instance.NumbersAndButtons();
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
