/*
 * Reserves screen space for a bottom ad banner by shrinking the main camera and stretching the UI
 * sideways, and shows interstitial ads between scenes. Start sets up the ad plugin, except in the
 * ad-free package, and starts a coroutine that polls network reachability. When the device is
 * online and no banner is up, the coroutine shows the banner and sets Adjust to true. When it is
 * offline, it sets Adjust to false and removes the banner. The Adjust setter applies or undoes the
 * camera and UI changes once per change, guarded by isAdjusted. A scene unload shows an
 * interstitial and clears isBannerShown so the next poll shows the banner again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using admob;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AdvertismentManager : MonoBehaviour
{

    /// <summary>
    /// Normalized viewport origin for the main camera while the banner is shown; the camera goes
    /// back to the full rect (0,0,1,1) when it is removed.
    /// </summary>
    public Vector2 mainCameraXY;
    /// <summary>
    /// Normalized viewport width and height used with mainCameraXY, so a value of (1, 0.9) keeps
    /// the full width and 90% of the screen height.
    /// </summary>
    public Vector2 mainCameraWH;
    public Camera mainCamera;
    /// <summary>
    /// Enabled only while the layout is adjusted for the banner.
    /// </summary>
    public Camera bannerCamera;
    /// <summary>
    /// True while the cameras and UI x coordinates are in their scaled state; it keeps the scaling
    /// from being applied twice or undone twice.
    /// </summary>
    private bool isAdjusted;

	/// <summary>
	/// Factor applied only to x values. AdjustAllColliders multiplies by it and DisadjustColliders
	/// divides by it, so with 1.1 a collider point at x = 10 moves to 11 and back to 10.
	/// </summary>
	public float scaleMultiplyier = 1.1f;

    /// <summary>
    /// Setting the value it already holds does nothing. Only a real change runs the scaling or
    /// unscaling pass, so pollers can set it on every tick.
    /// </summary>
    public bool Adjust
    {
        get
        {
            return isAdjusted;
        }
        set
        {
            if (value == true && isAdjusted == false)
            {
                // AdjustAllColliders has no guard of its own, so the flag set after it is what
                // stops a second true from scaling everything again.
                AdjustCameras();
                AdjustAllColliders();
                isAdjusted = true;
            }
            else if (value == false && isAdjusted == true)
            {
                // DisadjustColliders checks isAdjusted itself and clears it, so it has to run
                // while the flag is still true.
                DisadjustColliders();
                DisadjustCameras();
                isAdjusted = false;
            }
        }
    }

    void Update()
    {

    }

    public bool showBanner = true;
    /// <summary>
    /// Seconds between reachability polls once the coroutine has started.
    /// </summary>
    public float connectionCheckingTimeDelay = 20f;
    /// <summary>
    /// Seconds the coroutine waits before its first poll.
    /// </summary>
    public float firstConnectionCheckingTimeDelay = 2f;

    /// <summary>
    /// Set only after the banner is requested while online. Going offline or unloading a scene
    /// clears it, and that makes the next online poll request the banner again.
    /// </summary>
    private bool isBannerShown;

    void Awake()
    {
        // Written on every wake, before Start runs.
        PlayerPrefs.SetString("ShowBanner", "False");
    }

    void Start()
	{
        // The ad-free package returns here, so the plugin is never set up, no polling starts, no
        // unload handler is added and _showInterstitial keeps whatever value it already has.
        if (Application.bundleIdentifier == "com.meltevio.detective_story_adfree") // Пакет без рекламы. Админмоб тут не при чем.
        {
            return;
        }

        // The plugin must be set up before the handler, the banner and the interstitial calls that
        // follow.
        Admob.Instance().initAdmob("YOUR_BANNER_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID");
        Admob.Instance().bannerEventHandler += BannerEventHandler;

        if (showBanner)
        {
            StartCoroutine(ConnectionChecker(connectionCheckingTimeDelay));
        }

        // Copied into a static field so the static ShowInterstitial, which can be called without
        // an instance, can read this inspector setting.
        _showInterstitial = showInterstitial;

        if (_showInterstitial)
        {
            // Loads the first interstitial so one can be ready by the first scene unload.
            Admob.Instance().loadInterstitial();
        }

        // Each unload from here on shows an interstitial when one is ready and lets the poller
        // show the banner again.
        SceneManager.sceneUnloaded += SceneManager_sceneUnloaded;
    }

    public bool showInterstitial = true;
    public static bool _showInterstitial;

    /// <summary>
    /// Runs until the component or its object is stopped. The delayTime passed in sets the loop
    /// period, and firstConnectionCheckingTimeDelay sets only the first wait.
    /// </summary>
    IEnumerator ConnectionChecker(float delayTime)
    {
        yield return new WaitForSeconds(firstConnectionCheckingTimeDelay);
        if (Application.bundleIdentifier == "com.meltevio.detective_story_adfree") // Пакет без рекламы. Админмоб тут не при чем.
        {
            yield break;
        }
        while (true)
        {
            // Offline: the layout is undone first and the banner is then removed. This runs on
            // every offline poll, but Adjust = false does nothing after the first time.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("Error. Check internet connection!");
                Adjust = false;
                isBannerShown = false;
                Admob.Instance().removeBanner("defaultBanner");
            }
            else if (isBannerShown == false)
            {
                // Runs only once per isBannerShown cycle. After a scene unload, Adjust is often
                // still true, so the banner is shown again without a second scaling pass.
                Admob.Instance().showBannerRelative(AdSize.SmartBanner, AdPosition.BOTTOM_CENTER, 0, "defaultBanner");
                Adjust = true;
                isBannerShown = true;
            }

            yield return new WaitForSeconds(delayTime);
        }
    }

    /// <summary>
    /// Removes the banner but leaves isBannerShown and Adjust unchanged, so the poller will not
    /// show it again until a scene unload clears the flag.
    /// </summary>
    public static void RemoveBanner()
    {
        Admob.Instance().removeBanner("defaultBanner");
    }

    /// <summary>
    /// Called for every unloaded scene after Start has subscribed.
    /// </summary>
    private void SceneManager_sceneUnloaded(Scene arg0)
    {
        ShowInterstitial();
        isBannerShown = false;
    }


    /// <summary>
    /// Asks the plugin directly and ignores _showInterstitial.
    /// </summary>
    public static bool IsInterstitialReady()
    {
        return Admob.Instance().isInterstitialReady();
    }

    void BannerEventHandler(string eventName, string msg)
    {
    }

    public static void ShowInterstitial()
    {
        if (_showInterstitial && Admob.Instance().isInterstitialReady())
        {
            // The banner is removed before the interstitial; the unload handler clears
            // isBannerShown, so the polling loop shows the banner again while online. The next
            // interstitial is loaded at once, for the next unload.
            Admob.Instance().removeBanner("defaultBanner");
            Admob.Instance().showInterstitial();
            Admob.Instance().loadInterstitial();
        }
    }

    /// <summary>
    /// Reverses AdjustAllColliders by dividing the same x values by scaleMultiplyier for the same
    /// component kinds under "UI Root". Widths are cast to int after each pass, so a round trip can
    /// lose a pixel: 105 becomes (int)115.5 = 115, and 115 / 1.1 is about 104.5, which truncates to
    /// 104.
    /// </summary>
    public void DisadjustColliders()
    {
        // Clears the flag itself, so calling it directly leaves the cameras adjusted while the
        // flag reads false, and a later Adjust = false then does nothing.
        if (isAdjusted == true)
        {
            isAdjusted = false;

            // One buffer is reused for every collider and cleared after each one, so points never
            // carry over between colliders.
            List<Vector2> newPoints = new List<Vector2>();
            // Includes inactive descendants, so hidden panels are scaled back too. One transform
            // can match several of the checks below, and each match is applied.
            foreach (Transform transform1 in GameObject.Find("UI Root").GetComponentsInChildren(typeof(Transform), includeInactive: true))
            {
                if (transform1.GetComponent<PolygonCollider2D>() != null)
                {
                    foreach (Vector2 point in transform1.GetComponent<PolygonCollider2D>().points)
                    {
                        newPoints.Add(new Vector2(point.x / scaleMultiplyier, point.y));
                    }
                    transform1.GetComponent<PolygonCollider2D>().points = newPoints.ToArray();
                    // The offset's x is scaled along with the points so the collider shape stays
                    // in the same place relative to its object.
                    transform1.GetComponent<PolygonCollider2D>().offset = new Vector2(transform1.GetComponent<PolygonCollider2D>().offset.x / scaleMultiplyier, transform1.GetComponent<PolygonCollider2D>().offset.y);
                    newPoints.Clear();
                }

                // Expects a UITexture on the same object as the slot and reads it without a null
                // check.
                if (transform1.GetComponent<InventorySlot>() != null)
                {
                    UITexture thisTexture = transform1.GetComponent<UITexture>();
                    thisTexture.width = (int)(thisTexture.width / scaleMultiplyier);
                    thisTexture.transform.localPosition = new Vector3(thisTexture.transform.localPosition.x / scaleMultiplyier, thisTexture.transform.localPosition.y, thisTexture.transform.localPosition.z);
                }

                if (transform1.GetComponent<Item>() != null)
                {
                    Item thisItem = transform1.GetComponent<Item>();
                    // Both stored sizes are rescaled so items sized later from them match the
                    // stretched layout.
                    thisItem.sizeInMain = new Vector2(thisItem.sizeInMain.x / scaleMultiplyier, thisItem.sizeInMain.y);
                    thisItem.sizeInSpairs = new Vector2(thisItem.sizeInSpairs.x / scaleMultiplyier, thisItem.sizeInSpairs.y);
                }

                if (transform1.GetComponent<ItemToFind>() != null)
                {
                    ItemToFind thisItem = transform1.GetComponent<ItemToFind>();

                    // The generic overload here returns active objects only and includes the
                    // object's own transform, so the root is moved too.
                    foreach (Transform child in thisItem.GetComponentsInChildren<Transform>())
                    {
                        child.localPosition = new Vector3(child.localPosition.x / scaleMultiplyier, child.localPosition.y, child.localPosition.z);

                        // The tween's endpoints are rescaled along with the position, so playing
                        // the tween does not snap the object back to unscaled x values.
                        if (child.GetComponent<TweenPosition>() != null)
                        {
                            child.GetComponent<TweenPosition>().from = new Vector3(child.GetComponent<TweenPosition>().from.x / scaleMultiplyier, child.GetComponent<TweenPosition>().from.y, child.GetComponent<TweenPosition>().from.z);
                            child.GetComponent<TweenPosition>().to = new Vector3(child.GetComponent<TweenPosition>().to.x / scaleMultiplyier, child.GetComponent<TweenPosition>().to.y, child.GetComponent<TweenPosition>().to.z);
                        }

                    }
                }

                if (transform1.GetComponent<Shop>() != null)
                {
                    Shop thisShop = transform1.GetComponent<Shop>();

                    // Every widget in the shop, inactive ones included, gets both its width and
                    // its x position scaled.
                    foreach (Transform transform2 in thisShop.GetComponentsInChildren(typeof(Transform), includeInactive: true))
                    {
                        if (transform2.GetComponent<UIWidget>() != null)
                        {
                            transform2.GetComponent<UIWidget>().width = (int)(transform2.GetComponent<UIWidget>().width / scaleMultiplyier);
                            transform2.localPosition = new Vector3(transform2.localPosition.x / scaleMultiplyier, transform2.localPosition.y, transform2.localPosition.z);
                        }
                    }
                }

                if (transform1.GetComponent<ItemPresenter>() != null)
                {
                    ItemPresenter thisItem = transform1.GetComponent<ItemPresenter>();

                    foreach (Transform child in thisItem.GetComponentsInChildren<Transform>())
                    {
                        child.localPosition = new Vector3(child.localPosition.x / scaleMultiplyier, child.localPosition.y, child.localPosition.z);
                    }
                }

                if (transform1.GetComponent<UISlider>() != null)
                {
                    // Scales the x of the first UISprite found on the slider's object or below it.
                    transform1.GetComponent<UISlider>().gameObject.GetComponentInChildren<UISprite>().transform.localScale = new Vector3(transform1.GetComponent<UISlider>().gameObject.GetComponentInChildren<UISprite>().transform.localScale.x / scaleMultiplyier, transform1.GetComponent<UISlider>().gameObject.GetComponentInChildren<UISprite>().transform.localScale.y, transform1.GetComponent<UISlider>().gameObject.GetComponentInChildren<UISprite>().transform.localScale.z);
                }

                // These named effect sprites are only moved, not resized.
                if (transform1.GetComponent<UISprite>() != null && transform1.GetComponent<UISprite>().spriteName == "RotationEffect")
                {
                    transform1.transform.localPosition = new Vector3(transform1.transform.localPosition.x / scaleMultiplyier, transform1.transform.localPosition.y, transform1.transform.localPosition.z);
                }

                if (transform1.GetComponent<UISprite>() != null && transform1.GetComponent<UISprite>().spriteName == "FlashingEffect")
                {
                    transform1.transform.localPosition = new Vector3(transform1.transform.localPosition.x / scaleMultiplyier, transform1.transform.localPosition.y, transform1.transform.localPosition.z);
                }

                if (transform1.GetComponent<UISprite>() != null && transform1.GetComponent<UISprite>().spriteName == "QuestionSign")
                {
                    transform1.transform.localPosition = new Vector3(transform1.transform.localPosition.x / scaleMultiplyier, transform1.transform.localPosition.y, transform1.transform.localPosition.z);
                }
            }
        }
    }

    /// <summary>
    /// Multiplies x values by scaleMultiplyier for colliders (points and offset), inventory slot
    /// textures, item sizes, findable items and their tweens, shop widgets, item presenters, slider
    /// sprites and named effect sprites under "UI Root". It checks no flag, so it must be called
    /// only through Adjust or it will scale twice.
    /// </summary>
    public void AdjustAllColliders()
    {
        List<Vector2> newPoints = new List<Vector2>();
        // Inactive objects are included so UI that is opened later already fits the narrowed
        // layout.
        foreach (Transform transform1 in GameObject.Find("UI Root").GetComponentsInChildren(typeof(Transform), includeInactive: true))
        {
            if (transform1.GetComponent<PolygonCollider2D>() != null)
            {
                foreach (Vector2 point in transform1.GetComponent<PolygonCollider2D>().points)
                {
                    newPoints.Add(new Vector2(point.x * scaleMultiplyier, point.y));
                }

                transform1.GetComponent<PolygonCollider2D>().points = newPoints.ToArray();
                transform1.GetComponent<PolygonCollider2D>().offset = new Vector2(transform1.GetComponent<PolygonCollider2D>().offset.x * scaleMultiplyier, transform1.GetComponent<PolygonCollider2D>().offset.y);
                newPoints.Clear();
            }

            if (transform1.GetComponent<InventorySlot>() != null)
            {
                UITexture thisTexture = transform1.GetComponent<UITexture>();
                thisTexture.width = (int)(thisTexture.width * scaleMultiplyier);
                thisTexture.transform.localPosition = new Vector3(thisTexture.transform.localPosition.x * scaleMultiplyier, thisTexture.transform.localPosition.y, thisTexture.transform.localPosition.z);
            }

            if (transform1.GetComponent<Item>() != null)
            {
                Item thisItem = transform1.GetComponent<Item>();
                thisItem.sizeInMain = new Vector2(thisItem.sizeInMain.x * scaleMultiplyier, thisItem.sizeInMain.y);
                thisItem.sizeInSpairs = new Vector2(thisItem.sizeInSpairs.x * scaleMultiplyier, thisItem.sizeInSpairs.y);
            }

            if (transform1.GetComponent<ItemToFind>() != null)
            {
                ItemToFind thisItem = transform1.GetComponent<ItemToFind>();

                foreach (Transform child in thisItem.GetComponentsInChildren<Transform>())
                {
                    child.localPosition = new Vector3(child.localPosition.x * scaleMultiplyier, child.localPosition.y, child.localPosition.z);

                    if (child.GetComponent<TweenPosition>() != null)
                    {
                        child.GetComponent<TweenPosition>().from = new Vector3(child.GetComponent<TweenPosition>().from.x * scaleMultiplyier, child.GetComponent<TweenPosition>().from.y, child.GetComponent<TweenPosition>().from.z);
                        child.GetComponent<TweenPosition>().to = new Vector3(child.GetComponent<TweenPosition>().to.x * scaleMultiplyier, child.GetComponent<TweenPosition>().to.y, child.GetComponent<TweenPosition>().to.z);
                    }

                }
            }

            if (transform1.GetComponent<Shop>() != null)
            {
                Shop thisShop = transform1.GetComponent<Shop>();

                foreach (Transform transform2 in thisShop.GetComponentsInChildren(typeof(Transform), includeInactive: true))
                {
                    if (transform2.GetComponent<UIWidget>() != null)
                    {
                        transform2.GetComponent<UIWidget>().width = (int)(transform2.GetComponent<UIWidget>().width * scaleMultiplyier);
                        transform2.localPosition = new Vector3(transform2.localPosition.x * scaleMultiplyier, transform2.localPosition.y, transform2.localPosition.z);
                    }
                }
            }

            if (transform1.GetComponent<ItemPresenter>() != null)
            {
                ItemPresenter thisItem = transform1.GetComponent<ItemPresenter>();

                foreach (Transform child in thisItem.GetComponentsInChildren<Transform>())
                {
                    child.localPosition = new Vector3(child.localPosition.x * scaleMultiplyier, child.localPosition.y, child.localPosition.z);
                }
            }

            if (transform1.GetComponent<UISlider>() != null)
            {
                transform1.GetComponent<UISlider>().gameObject.GetComponentInChildren<UISprite>().transform.localScale = new Vector3(transform1.GetComponent<UISlider>().gameObject.GetComponentInChildren<UISprite>().transform.localScale.x * scaleMultiplyier, transform1.GetComponent<UISlider>().gameObject.GetComponentInChildren<UISprite>().transform.localScale.y, transform1.GetComponent<UISlider>().gameObject.GetComponentInChildren<UISprite>().transform.localScale.z);
            }

            if (transform1.GetComponent<UISprite>() != null && transform1.GetComponent<UISprite>().spriteName == "RotationEffect")
            {
                transform1.transform.localPosition = new Vector3(transform1.transform.localPosition.x * scaleMultiplyier, transform1.transform.localPosition.y, transform1.transform.localPosition.z);
            }

            if (transform1.GetComponent<UISprite>() != null && transform1.GetComponent<UISprite>().spriteName == "FlashingEffect")
            {
                transform1.transform.localPosition = new Vector3(transform1.transform.localPosition.x * scaleMultiplyier, transform1.transform.localPosition.y, transform1.transform.localPosition.z);
            }
            if (transform1.GetComponent<UISprite>() != null && transform1.GetComponent<UISprite>().spriteName == "QuestionSign")
            {
                transform1.transform.localPosition = new Vector3(transform1.transform.localPosition.x * scaleMultiplyier, transform1.transform.localPosition.y, transform1.transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Waits 0.6 seconds, then stretches the first Shop under "UI Root": sprite widths and x
    /// positions, then polygon collider points. Collider offsets are left alone, and isAdjusted is
    /// neither checked nor changed.
    /// </summary>
    IEnumerator AdjustShop()
    {
        yield return new WaitForSeconds(0.6f);
        Shop shop = GameObject.Find("UI Root").GetComponentInChildren<Shop>();

        foreach (Transform transform1 in shop.GetComponentsInChildren(typeof(Transform), includeInactive: true))
        {
            if (transform1.GetComponent<UISprite>() != null)
            {
                transform1.GetComponent<UISprite>().width = (int)(transform1.GetComponent<UISprite>().width * scaleMultiplyier);
                transform1.localPosition = new Vector3(transform1.localPosition.x * scaleMultiplyier, transform1.localPosition.y, transform1.localPosition.z);
            }
        }

        List<Vector2> newPoints = new List<Vector2>();
        // Uses the same reused buffer pattern as the other passes, clearing it after each
        // collider.
        foreach (PolygonCollider2D collider2D in shop.GetComponentsInChildren(typeof(PolygonCollider2D), includeInactive: true))
        {
            foreach (Vector2 point in collider2D.points)
            {
                newPoints.Add(new Vector2(point.x * scaleMultiplyier, point.y));
            }
            collider2D.points = newPoints.ToArray();
            newPoints.Clear();
        }
    }

    /// <summary>
    /// The main camera draws only into the configured sub-rect, and the banner camera is turned on
    /// to draw the rest.
    /// </summary>
    public void AdjustCameras()
    {
        mainCamera.rect = new Rect(mainCameraXY.x, mainCameraXY.y, mainCameraWH.x, mainCameraWH.y);
        bannerCamera.enabled = true;
    }

    /// <summary>
    /// Restores the full-screen viewport and turns the banner camera off.
    /// </summary>
    public void DisadjustCameras()
    {
        mainCamera.rect = new Rect(0, 0, 1, 1);
        bannerCamera.enabled = false;
    }

    void OnSceneLoaded()
    {

    }
}
