/*
 * Plays the game's sound effects through one AudioSource per effect, and most of the play methods
 * check a sound setting that is saved in PlayerPrefs and reloaded in Awake. Other scripts reach it
 * through the static Instance, so Awake must run before they call it. Start begins the background
 * music, a timed siren loop on level 1, and, when a firework particle system is set, a per-frame
 * check that plays a burst sound whenever the particle count drops. Per-frame work is added to
 * updateEvent, which Update invokes.
 */
using UnityEngine;
using System.Collections;
using System;

public class SoundsManager : MonoBehaviour {

    [SerializeField]
    private bool soundsActive;

    /// <summary>
    /// Bounds in seconds for each siren's random wait; with both at 5, every wait is exactly 5
    /// seconds.
    /// </summary>
    public float sirenMinDelay = 5f;
    public float sirenMaxDelay = 5f;
    /// <summary>
    /// Number of sirens in one run of the loop.
    /// </summary>
    public int sirenCount = 11;

    public static SoundsManager Instance { get; private set; }    
    /// <summary>
    /// Saved as 0 or 1 under "SoundsActive". Setting it mutes or unmutes only the background music,
    /// and turning it on starts the music if it is not playing yet.
    /// </summary>
    public bool SoundsActive
    {
        get
        {
            return soundsActive;
        }
        set
        {            
            soundsActive = value;            
            PlayerPrefs.SetInt("SoundsActive", Convert.ToInt32(soundsActive));
            backGound.mute = !value;
            EnableBackgoundMusic();
        }
    }

    public ParticleSystem fireWork;

    public AudioSource backGound;
    public AudioSource hintUsed;
    public AudioSource itemFinding;
    public AudioSource flashLight;
    public AudioSource takeItem;
    public AudioSource choseItem;
    public AudioSource goToLocation;
    public AudioSource jackUsing;
    public AudioSource numbersAndButtons;
    public AudioSource randomSiren;
    public AudioSource trunkOpening;
    public AudioSource energyBoxOpening;
    public AudioSource wiresCutting;
    public AudioSource doorAndLocksOpening;
    public AudioSource[] terminalSounds;
    public AudioSource floorBreaking;
    public AudioSource screwOff;
    public AudioSource tV;
    public AudioSource candleFiring;
    public AudioSource casetee;
    public AudioSource clockTikking;
    public AudioSource shootingTheDoor;
    public AudioSource hitGuyInRed;
    public AudioSource carDoorOpening;
    public AudioSource shotgunFiring;
    public AudioSource locked;
    public AudioSource cameraFlash;
    public AudioSource freezing;
    public AudioSource star;
    public AudioSource purchase;
    public AudioSource[] fireWorkSounds;
    /// <summary>
    /// Particle count from the previous frame, compared with the current count to detect bursts.
    /// </summary>
    private int previousParticlesCount;
    private int currentParticlesCount;
    #region Singleton
    void Awake()
    {
        // Only the first instance is kept; a later one does not replace it.
        if (Instance == null) Instance = this;
        if (!PlayerPrefs.HasKey("SoundsActive"))
        {
            // On first run, the inspector value is saved as 0 or 1 without changing the music's
            // mute.
            PlayerPrefs.SetInt("SoundsActive", Convert.ToInt32(soundsActive));
        }
        else
        {
            // Going through the property applies the mute and may start the music before Start.
            SoundsActive = Convert.ToBoolean(PlayerPrefs.GetInt("SoundsActive"));
        }
    }
    #endregion

    void Start()
    {        
        EnableBackgoundMusic();
        RandomSiren();
        // Set only if sounds are on at Start; playOnAwake affects only later activations of that
        // source.
        if (clockTikking != null && SoundsActive)
            clockTikking.playOnAwake = true;
        // Subscribed only if sounds are on at Start; turning sounds on later does not add it.
        if (fireWork != null && SoundsActive)
            updateEvent += FireWorkSoundHandler;
    }
    void EnableBackgoundMusic()
    {
        // The isPlaying check keeps the track from restarting when the setting is set again.
        if (SoundsActive && !backGound.isPlaying)
        {
        backGound.Play();
        }
    }
    #region Voids
    public void HintUsed()
    {
        if (SoundsActive)
            hintUsed.Play();
    }
    public void ItemFinding()
    {
        if (SoundsActive)
            itemFinding.Play();
    }
    public void FlashLight()
    {
        if (SoundsActive)
            flashLight.Play();
    }
    public void TakeItem()
    {
        if (SoundsActive)
            takeItem.Play();
    }
    public void ChoseItem()
    {
        if (SoundsActive)
            choseItem.Play();
    }
    public void GoToLocation()
    {
        if (SoundsActive)
            goToLocation.Play();
    }
    public void JackUsing()
    {
        if (SoundsActive)
            jackUsing.Play();
    }
    public void NumbersAndButtons()
    {
        if (SoundsActive)
            numbersAndButtons.Play();
    }
    public void RandomSiren()
    {
        // The siren loop starts only on level 1, and only if sounds are on when this is called.
        if (SoundsActive && LocationsManager.statLevelNUmber == 1)
            StartCoroutine(Siren(sirenMinDelay, sirenMaxDelay, sirenCount));
    }
    IEnumerator Siren(float delayMin, float delayMax, int count)
    {
        // Plays count sirens, each after its random delay; stops sooner if the coroutine is stopped,
        // for example when this GameObject is deactivated.
        for (int i = 0; i < count; i++)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(delayMin, delayMax));
            // Plays without checking SoundsActive, so muting later does not stop sirens that are
            // already scheduled.
            randomSiren.Play();
        }
    }
    public void TrunkOpening()
    {
        if (SoundsActive)
            trunkOpening.Play();
    }
    public void EnergyBoxOpening()
    {
        if (SoundsActive)
            energyBoxOpening.Play();
    }
    public void WiresCutting()
    {
        if (SoundsActive)
            wiresCutting.Play();
    }
    public void DoorAndLocksOpening()
    {
        if (SoundsActive)
            doorAndLocksOpening.Play();
    }
    public void TerminalButton()
    {
        if (SoundsActive)
            terminalSounds[UnityEngine.Random.Range(0, 2)].Play();
    }
    public void FloorBreaking()
    {
        if (SoundsActive)
            floorBreaking.Play();
    }
    public void ScrewOff()
    {
        if (SoundsActive)
            screwOff.Play();
    }
    public void TV()
    {
        if (SoundsActive)
            tV.Play();
    }
    public void CandleFiring()
    {
        if (SoundsActive)
            candleFiring.Play();
    }
    public void Casetee()
    {
        if (SoundsActive)
            casetee.Play();
    }
    public void ShootingDoor()
    {
        if (SoundsActive)
            shootingTheDoor.Play();
    }
    public void HitGuyInRed()
    {
        if (SoundsActive)
            hitGuyInRed.Play();
    }
    public void CarDoorOpening()
    {
        if (SoundsActive)
            carDoorOpening.Play();
    }
    public void ShotgunFiring()
    {
        if (SoundsActive)
            shotgunFiring.Play();
    }
    public void Locked()
    {
        if (SoundsActive)
            locked.Play();
    }
    public void CameraFlash()
    {
        if (SoundsActive)
            cameraFlash.Play();
    }
    public void Freezing()
    {
        if (SoundsActive)
            freezing.Play();
    }
    public void Star()
    {
        if (SoundsActive)
            star.Play();
    }
    public void Purchasing()
    {
        if (SoundsActive)
            purchase.Play();
    }
    #endregion

    public static void AdjustPolygonCollider()
    {
        // Logs the main camera's pixel rect only on frames when Space is held, and only if
        // something calls this each frame.
        if (Input.GetKey(KeyCode.Space))
        {
            Debug.Log(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().pixelRect);
          
        }
    }
    public void FireWorkSoundHandler(object sender, System.EventArgs args)
    {
        currentParticlesCount = fireWork.particleCount;
        // A drop in live particles is treated as a burst: going from 12 to 9 plays one random
        // firework sound, while 9 to 12 plays nothing.
        if (currentParticlesCount < previousParticlesCount)
            fireWorkSounds[UnityEngine.Random.Range(0, fireWorkSounds.Length)].Play();
        previousParticlesCount = currentParticlesCount;
    }
    /// <summary>
    /// The empty default handler lets Update call it with no null check.
    /// </summary>
    public System.EventHandler updateEvent = (a, b) => { };
    void Update()
    {
        updateEvent(gameObject, null);
    }
}
