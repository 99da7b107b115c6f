/*
 * Runs the in-game token shop: a saved token balance shown on a label, three popup windows
 * (status, go-to-shop, offers) faded in and out by NGUI TweenAlpha components, and four offer
 * buttons whose taps go to the purchaser. Start sets each window's first tween to show the window
 * and enable its colliders when it finishes, and its second tween to hide the window and disable
 * them. OpenShop, PlusKeyClicked, GoToShopClicked, NotEnoughTokens and CloseTapped switch windows
 * by resetting every fade and then playing those tweens. While a window is open, the blocking
 * collider is on and the shop's own collider and tap gesture are off. Using a hint spends tokens
 * through the same Tokens property.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TouchScript.Hit;
using TouchScript.Pointers;
using TouchScript.Layers;
using TouchScript.Gestures;

public class Shop : MonoBehaviour {

	public UIButton goToShopButton;
	public UIButton plusButton;
    public UILabel tokensCountLabel;
    public GameObject statusWindow;
    public GameObject goToShopWindow;
    public GameObject offersWindow;
    public Collider2D blockingCollider;
    /// <summary>
    /// Holds the four offer gestures for 20, 60, 100 and 400 tokens, in that order; Start rebuilds
    /// the list, so values set in the inspector are replaced.
    /// </summary>
    public List<TapGesture> offersTapGestures;

    /// <summary>
    /// Set by the constructor to the first Shop created; later instances leave it unchanged.
    /// </summary>
    public static Shop Instance { get; private set; }
    [SerializeField]
    private int currentTokens = 20;
    public int Tokens
    {
        get
        {
            // Reads PlayerPrefs on every get, so a saved value always wins over the serialized
            // field.
            if (PlayerPrefs.HasKey("Tokens"))
                currentTokens = PlayerPrefs.GetInt("Tokens");
            return currentTokens;
        }
        set
        {
            // A negative balance is refused with a logged error and an exception, and nothing is
            // saved; for example, Tokens -= 10 with 5 tokens throws before the label changes.
            if (value < 0)                            
            {
                Debug.LogError("Tokens froud faunded");
                throw new System.Exception();
            }               
            // Saves first, then updates the cached field and the label, so tokensCountLabel must
            // be assigned before any set.
            PlayerPrefs.SetInt("Tokens", value);
            currentTokens = value;
            tokensCountLabel.text = currentTokens + "";
        }
    }

    /// <summary>
    /// When checked, Start overwrites the saved balance with 20.
    /// </summary>
    public bool resetTokens;
    public Collider2D this2DCollider;  
    public Purchaser purchaser;
    [Space(10)]
    public GameObject[] effects;




    #region Singleton
    public Shop()
    {
        // Instance is assigned at construction, before Awake runs; only the first Shop constructed
        // is kept.
        if (Instance == null) Instance = this;
    }
    void Awake()
    {
    }
    #endregion
    #region Start
    public void Start()
    {
        offersTapGestures = new List<TapGesture>();
        if (resetTokens)
            Tokens = 20;
        tokensCountLabel.text = Tokens + "";
        // Tween 0 of each window is its fade-in: when it finishes, it enables the window's
        // colliders and keeps the window active. Tween 1 is its fade-out: it disables them and
        // deactivates the window. Each window needs at least two TweenAlpha components, in this
        // order.
        AssingnCollidersEnabling(statusWindow, 0, true);
        AssingnCollidersEnabling(statusWindow, 1, false);
        AssingnCollidersEnabling(goToShopWindow, 0, true);
        AssingnCollidersEnabling(goToShopWindow, 1, false);
        AssingnCollidersEnabling(offersWindow, 0, true);
        AssingnCollidersEnabling(offersWindow, 1, false);
        this2DCollider = GetComponent<Collider2D>();
        // The offers window is activated briefly because GetComponentsInChildren skips inactive
        // children by default.
        offersWindow.SetActive(true);
        for (int i = 0; i < 4; i++)
        {
            // Takes the last four TapGestures under the window; with six found, i from 0 to 3
            // picks indices 2, 3, 4 and 5.
            offersTapGestures.Add(offersWindow.GetComponentsInChildren<TapGesture>()[offersWindow.GetComponentsInChildren<TapGesture>().Length - 4 + i]);
        }
        offersWindow.SetActive(false);
        // Offer taps go to the Buying methods, which ask the purchaser; the Offer methods, which
        // add tokens directly, are not subscribed here.
        offersTapGestures[0].Tapped += Buying20Coins;
        offersTapGestures[1].Tapped += Buying60Coins;
        offersTapGestures[2].Tapped += Buying100Coins;
        offersTapGestures[3].Tapped += Buying400Coins;

        offersWindow.SetActive(false);

        GetComponent<TapGesture>().Tapped += Shop_Tapped;

        // Anchors the offers window's texture to the NGUI root object.
        offersWindow.GetComponent<UITexture>().SetAnchor(GameObject.Find("UI Root"));
        // When the level finisher runs its actions, the whole shop object is deactivated.
        GameObject.Find("UI Root").GetComponentInChildren<LevelFinisher>().actions.Add(new EventDelegate(() => { gameObject.SetActive(false); }));
        foreach (var item in effects)
        {
            // Scales width by the screen aspect relative to 16:9; on a 4:3 screen, 1.333 / 1.778
            // gives 0.75, and height stays 1.
            RatioFixer.Instance.Adjust(item.transform, new Vector2(Camera.main.aspect / (16f / 9f), 1));
        }
        RatioFixer.Instance.Adjust(this2DCollider, new Vector2(Camera.main.aspect / (16f / 9f), 1), true);
    }
    #endregion
    #region Button Events
    /// <summary>
    /// Rebinds one slot to the gesture at the same position counted from the start of the window's
    /// gesture list, then subscribes its purchase handler; an index outside 0 to 3 does nothing.
    /// Start counts from the end of that list, so the two pick the same gesture only when the
    /// window holds exactly four.
    /// </summary>
    void ResubscribeOffers(int index)
    {
        if (index == 0)
        {
            offersTapGestures[0] = offersWindow.GetComponentsInChildren<TapGesture>()[0];
            offersTapGestures[0].Tapped += Buying20Coins;
        }
        if (index == 1)
        {
            offersTapGestures[1] = offersWindow.GetComponentsInChildren<TapGesture>()[1];
            offersTapGestures[1].Tapped += Buying60Coins;
        }
        if (index == 2)
        {
            offersTapGestures[2] = offersWindow.GetComponentsInChildren<TapGesture>()[2];
            offersTapGestures[2].Tapped += Buying100Coins;
        }
        if (index == 3)
        {
            offersTapGestures[3] = offersWindow.GetComponentsInChildren<TapGesture>()[3];
            offersTapGestures[3].Tapped += Buying400Coins;
        }
    }
    void Shop_Tapped(object sender, System.EventArgs e)
    {
        OpenShop();
        SoundsManager.Instance.NumbersAndButtons();
    }
    public void Offer1Clkicked(object sender, System.EventArgs args)
    {
        try
        {
            // If this throws, for example because the stored gesture has been destroyed or has no
            // TweenAlpha, the slot is rebound before continuing.
            offersTapGestures[0].gameObject.GetComponent<TweenAlpha>().PlayForward();
        }
        catch (System.Exception)
        {
            ResubscribeOffers(0);
        }             
        offersTapGestures[0].gameObject.GetComponent<Collider2D>().enabled = false;
        // Each Offer method fades its button, disables its collider so it cannot be tapped again,
        // and adds its amount through Tokens, which saves it.
        Tokens += 20;
    }
    public void Offer2Clkicked(object sender, System.EventArgs args)
    {
        offersTapGestures[1].gameObject.GetComponent<TweenAlpha>().PlayForward();
        offersTapGestures[1].gameObject.GetComponent<Collider2D>().enabled = false;
        Tokens += 60;
    }
    public void Offer3Clkicked(object sender, System.EventArgs args)
    {
        offersTapGestures[2].gameObject.GetComponent<TweenAlpha>().PlayForward();
        offersTapGestures[2].gameObject.GetComponent<Collider2D>().enabled = false;
        Tokens += 100;
    }
    public void Offer4Clkicked(object sender, System.EventArgs args)
    {
        offersTapGestures[3].gameObject.GetComponent<TweenAlpha>().PlayForward();
        offersTapGestures[3].gameObject.GetComponent<Collider2D>().enabled = false;
        Tokens += 400;
    }


    /// <summary>
    /// The Buying handlers only start a purchase and play the click; no tokens are added here.
    /// </summary>
    public void Buying20Coins(object sender, System.EventArgs args)
    {
        purchaser.Buy20Tokens();
        SoundsManager.Instance.NumbersAndButtons();
    }
    public void Buying60Coins(object sender, System.EventArgs args)
    {
        purchaser.Buy60Tokens();
        SoundsManager.Instance.NumbersAndButtons();
    }
    public void Buying100Coins(object sender, System.EventArgs args)
    {
        purchaser.Buy100Tokens();
        SoundsManager.Instance.NumbersAndButtons();
    }
    public void Buying400Coins(object sender, System.EventArgs args)
    {
        purchaser.Buy400Tokens();
        SoundsManager.Instance.NumbersAndButtons();
    }    
    #endregion
    #region Windows Managment
    public void ResetFades()
    {
        // Rewinds and disables every fade under the shop, so a new transition starts from its
        // first frame and not partway through a tween.
        foreach (var item in GetComponentsInChildren<TweenAlpha>())
        {
            item.ResetToBeginning();
            item.enabled = false;
        }
    }
    public void OpenShop()
    {
        ResetFades();
        statusWindow.SetActive(true);

        statusWindow.GetComponents<TweenAlpha>()[0].PlayForward();
        goToShopWindow.SetActive(false);
        offersWindow.SetActive(false);

        // These stay set until CloseTapped reverses them.
        blockingCollider.enabled = true;
        this2DCollider.enabled = false;
        GetComponent<TapGesture>().enabled = false;
    }
    void AssingnCollidersEnabling(GameObject obj, int index, bool value)
    {
        // The delegate captures obj and value, so each window's tween acts on its own window when
        // it finishes.
        obj.GetComponents<TweenAlpha>()[index].onFinished.Add(new EventDelegate(() =>
        {
            SetActiveColliders(obj, value);
            obj.SetActive(value);
        }));
    }
    void SetActiveColliders(GameObject obj, bool value)
    {
        // Covers colliders on active descendants only; inactive children are skipped.
        foreach (var item in obj.GetComponentsInChildren<Collider2D>())
        {
            item.enabled = value;
        }
    }
    /// <summary>
    /// Fades the offers window in and the status window out; the status colliders are disabled at
    /// once, so that window cannot be tapped during its fade.
    /// </summary>
    public void PlusKeyClicked()
    {
        ResetFades();
        offersWindow.SetActive(true);
        offersWindow.GetComponents<TweenAlpha>()[0].PlayForward();
        statusWindow.GetComponents<TweenAlpha>()[1].PlayForward();

        SetActiveColliders(statusWindow, false);
        SoundsManager.Instance.NumbersAndButtons();
    }
    /// <summary>
    /// Same switch as PlusKeyClicked, but starting from the go-to-shop window.
    /// </summary>
    public void GoToShopClicked()
    {
        ResetFades();
        offersWindow.SetActive(true);
        offersWindow.GetComponents<TweenAlpha>()[0].PlayForward();
        goToShopWindow.GetComponents<TweenAlpha>()[1].PlayForward();

        SetActiveColliders(goToShopWindow, false);
        SoundsManager.Instance.NumbersAndButtons();
    }
    #endregion
    #region notEnoughTokens
    /// <summary>
    /// Shows the go-to-shop window in place of the status window; UseHintClicked calls it when the
    /// balance is below 10, and the click sound is left to the caller.
    /// </summary>
    public void NotEnoughTokens()
    {
        ResetFades();
        goToShopWindow.SetActive(true);
        goToShopWindow.GetComponents<TweenAlpha>()[0].PlayForward();
        statusWindow.GetComponents<TweenAlpha>()[1].PlayForward();

        SetActiveColliders(statusWindow, false);
    }
    #endregion


    #region Pay&Close
    public void CloseTapped()
    {
        // Fades out each window that is active and disables its colliders at once; the tween
        // callbacks deactivate the windows later.
        ResetFades();

        if (statusWindow.activeSelf == true)
        {
            statusWindow.GetComponents<TweenAlpha>()[1].PlayForward();
            SetActiveColliders(statusWindow, false);
        }
        if (goToShopWindow.activeSelf == true)
        {
            goToShopWindow.GetComponents<TweenAlpha>()[1].PlayForward();
            SetActiveColliders(goToShopWindow, false);
        }
        if (offersWindow.activeSelf == true)
        {
            offersWindow.GetComponents<TweenAlpha>()[1].PlayForward();
            SetActiveColliders(offersWindow, false);
        }

        blockingCollider.enabled = false;
        // The shop's collider returns half a second later, while its tap gesture is enabled at
        // once.
        StartCoroutine(ActivateCollider(this2DCollider, 0.5f));
        GetComponent<TapGesture>().enabled = true;
        SoundsManager.Instance.NumbersAndButtons();
    }

    /// <summary>
    /// Unity stops coroutines when their GameObject is deactivated, so if that happens before the
    /// delay ends, the collider stays disabled.
    /// </summary>
    IEnumerator ActivateCollider(Collider2D collider, float delay)
    {
        yield return new WaitForSeconds(delay);
        collider.enabled = true;
    }
    #endregion
       
    public void UseHintClicked()
    {
        // A hint costs 10 tokens and is charged only when the level manager reports that something
        // can be highlighted; with 10 or more tokens and nothing to highlight, only the click
        // plays.
        if (Tokens >= 10)
        {
            if (ItemLevelManager.GetInstance().HighlightPossibility() == true)
            {
                Tokens -= 10;
                // Closes the windows before the hint is shown; CloseTapped also plays a click.
                CloseTapped();               
                ItemLevelManager.GetInstance().EnableRandomHint();
                SoundsManager.Instance.HintUsed();
            }
        }
        else
        {
            NotEnoughTokens();
        }
            // Runs in every branch, including after NotEnoughTokens.
            SoundsManager.Instance.NumbersAndButtons();
    }
    #region Debug
    /// <summary>
    /// Matches the EventHandler signature, so it can be added to updateEvent to log missing
    /// references every frame.
    /// </summary>
    void NullCheckingHandler(object sender, System.EventArgs args)
    {
        foreach (var item in offersTapGestures)
        {
            if (item == null)
                Debug.Log("Offer gesture is null");
        }
        if (tokensCountLabel == null)
            Debug.Log("Label is null");
    }
    #endregion
    /// <summary>
    /// Starts with an empty handler so Update can invoke it without a null check; subscribers
    /// receive this GameObject as sender and null as args.
    /// </summary>
    public event System.EventHandler updateEvent = (a, b) => { };
    void Update()
    {
        updateEvent(gameObject, null);
    }
}
