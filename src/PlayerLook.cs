/*
 * Drives the player through an endless dive. It turns the view from touchpad, joystick or mouse
 * input and moves the map backwards past the player. Each physics step it casts a sphere ahead to
 * collect resources, detect crashes and report near misses through events. It also applies saved
 * settings from PlayerPrefs, moves the game state from Crashed to Dead and then to the death
 * screen, runs the tap-to-resume respawn, and reloads the scene after Restart. General reads
 * velocity and currnetZoneDepth to time chunk loads and change zones.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Serializable UnityEvent subclasses, so events that carry a GameObject or a float can be wired in
/// the Inspector.
/// </summary>
[Serializable] public class GameObjectEvent : UnityEvent<GameObject> { }
[Serializable] public class FloatEvent : UnityEvent<float> { }

public class PlayerLook : MonoBehaviour
{
    //Main refernces
    [Header("References")]
    public Transform player;
    public Transform map;
    public GameState gs;
    public General generalGenerator;
    public ParticleSystem pickBreakParticle;
    public SphereCollider playerCollider;

    public GameObject CrachScreenFloatingCrystal;
    public Light OutsideLight;

    public GameObject[] MenuUI;
    public GameDebug gameDebug;
    public GameObject postProcessVolume;

    public DeathScreen deathScreen;

    //General Animator

    [Header("Animator")]
    public Animator GeneralAnimator;
    public Animator body;
    public Animator pick;

    [Header("UI")]
    public TMP_Text resourcesThisDiveText;
    public Pause pause;
    public TMP_Text depth;
    public TMP_Text ResourcesMultiplier;
    public GameObject EventPointsIcon;
    public ParticleSystem CrashScreenHighscoreParticle;

    //Mose refs
    public AudioSource[] audio;
    /// <summary>
    /// Entries of audio used by index: 0 is stopped when a run starts; 1 is started on start and
    /// resume and stopped on crash; 3 plays on crash, 4 on pickup and 7 on restart. This array
    /// lists the entries whose volume SetMusic controls.
    /// </summary>
    public int[] musicIndexiInAudio;
    public VariableJoystick variableJoystick;

    public Touchpad tchpd;
    public ShowObject HighscoreScreen;
    public ShowObject CrashScreenButton;
    public ShowObject ContinueButton;

    public float sensitivity = 10f;
    public float MaxRotationInOneFrame = 10f;

    [Header("Track")]
    public float depthValue;
    /// <summary>
    /// Depth gained in the current zone. General resets it to zero when it passes the zone's limit.
    /// </summary>
    public float currnetZoneDepth;
    /// <summary>
    /// Depth since the last pickup; every pickup resets it to zero.
    /// </summary>
    public float depthAfterCrystal;
    public int points;
    public int resourcesInThisDive;
    public int eventPointThisDive;
    public string eventPointName;
    public float timeScale;
    /// <summary>
    /// Spawn sets this to the chunk whose entrance the player is in. Respawn moves the map relative
    /// to it.
    /// </summary>
    public Transform currentChunk;

    /// <summary>
    /// The reward multiplier grows by 1 per 100 depth, so depth 250 gives 3.5.
    /// </summary>
    [NonSerialized] public float resourcesModifier = 1;

    public float velocityMax = 5;
    public float velocityMin = 3;
    public float velocityMult = 1;
    /// <summary>
    /// Velocity rises by 0.15 × accel per second and is kept between velocityMin and velocityMax.
    /// </summary>
    public float accel = 1;

    //Events
    [Header("Events")]
    public GameObjectEvent touchedObject;
    public GameObjectEvent closeCallObject;
    public FloatEvent depthWhenCrashed;

    //Settings
    [Header("Settings")]
    public int InputMethod;
    public bool allowAdToRespawn;
    public float velocity;
    public bool ignoreDamage;
    /// <summary>
    /// Set on the first step in Running so that DoStartGame runs only once.
    /// </summary>
    public bool gameStarted;

    public bool canMove;
    public LayerMask canBeHitBy;

    /// <summary>
    /// Look input for one frame, cleared after it is applied.
    /// </summary>
    Vector2 inpt;
    /// <summary>
    /// Accumulated pitch (x) and yaw (y) targets, in degrees.
    /// </summary>
    float x, y;

    bool countResource;
    bool restart;
    bool playDoorSound;

    /// <summary>
    /// Guards the one-time crash sound and animation; it is cleared on resume.
    /// </summary>
    bool playDth;


    //Respawn track
    [SerializeField] bool watchesAd;
    [SerializeField] bool respawn;
    /// <summary>
    /// Tap progress after a respawn: 0 means none, 1 pressed, 2 pressed and released.
    /// </summary>
    byte tappedAfterRespawn;
    [SerializeField] float respawnTime;
    /// <summary>
    /// Seconds since Restart was called; the scene reloads once this passes one second.
    /// </summary>
    float ReloadSceneDelay;

    void Awake()
    {
        // An unset flag reads 0. The first launch therefore writes the defaults: touchpad input,
        // sensitivity 0.5, music on and the fps flag set.
        if (PlayerPrefs.GetInt("onGameFirstLauch") == 0)
        {
            Debug.Log("First time");
            PlayerPrefs.SetInt("inpt", 0);
            PlayerPrefs.SetInt("default", 1);
            PlayerPrefs.SetInt("onGameFirstLauch", 1);
            PlayerPrefs.SetInt("fps", 1);
            PlayerPrefs.SetFloat("sens", 0.5f);
            PlayerPrefs.SetInt("music",1);
        }
        SetMusic();
        // The post-process volume is added only when the fps preference is 0.
        if (PlayerPrefs.GetInt("fps") == 0)
        {
            Instantiate(postProcessVolume, transform);
        }
    }

    private void Update()
    {
        timeScale = Time.timeScale;
        // A pause value of 0 means not paused. While paused, both look input and the resume check
        // are skipped.
        if (pause.pause == 0)
        {
            if (canMove)
            {
                // Look input also works during a pending respawn, so the player can aim before
                // resuming.
                if (gs.State == State.Running | respawn)
                {
                    // Method 0 is touchpad drag, 1 the on-screen joystick (scaled ×5) and 2 the
                    // mouse axes (scaled ×10). Any other value adds no input.
                    if (InputMethod == 0)
                    {
                        // Vertical drag drives pitch with its sign flipped; horizontal drag drives
                        // yaw.
                        inpt.x = inpt.x + (tchpd.yDelta / -1 * sensitivity);
                        inpt.y = inpt.y + (tchpd.xDelta / 1 * sensitivity);
                    }
                    else if(InputMethod == 1)
                    {
                        inpt.x = inpt.x + (variableJoystick.Vertical* -1 * sensitivity*5);
                        inpt.y = inpt.y + (variableJoystick.Horizontal * sensitivity*5);
                    }
                    else if (InputMethod == 2)
                    {
                        inpt.x = inpt.x - (Input.GetAxis("Mouse Y") * sensitivity * 10);
                        inpt.y = inpt.y + (Input.GetAxis("Mouse X") * sensitivity * 10);
                    }

                    x += inpt.x;
                    // Only the yaw step per frame is clamped, to ±MaxRotationInOneFrame. Pitch is
                    // limited only in total, to ±120.
                    y += Mathf.Clamp(inpt.y, -MaxRotationInOneFrame, MaxRotationInOneFrame);

                    x = Mathf.Clamp(x, -120, 120);

                    transform.rotation = Quaternion.Euler(Mathf.SmoothStep(transform.rotation.x, x, 0.5f), Mathf.SmoothStep(transform.rotation.y, y, 0.5f), 0);
                    
                    // Cleared so that each frame's input is applied once.
                    inpt = new Vector2(0, 0);
                }
            }

            // Taps are per-frame events, so the resume check runs every frame, but not while
            // paused.
            if (respawn)
            {
                DoAfterRespawn();
            }
        }
    }

    void FixedUpdate()
    {
        // Settings are re-read from PlayerPrefs every physics step, so changes take effect during
        // play.
        SetHandSide();
        ValuesFromPrefs();

        DoEnableJoistick();

        // Pick animation speed follows velocity; velocity 4 gives 0.4.
        pick.SetFloat("speed", velocity/10);

        if (gs.State == State.Running)
        {
            if (!gameStarted)
            {
                DoStartGame();
            }
            gameStarted = true;
        }

        if (pause.pause == 0)
        {
            if (canMove)
            {
                if (gs.State == State.Running)
                {
                    resourcesModifier = 1 + (depthValue / 100);
                    // Shown to one decimal place, so 1.234 displays as x1.2.
                    ResourcesMultiplier.text = "x" + (Mathf.Round(resourcesModifier * 10) / 10).ToString();
                    audio[0].Stop();
                    depthValue += Time.deltaTime * velocity;
                    currnetZoneDepth += Time.deltaTime * velocity;
                    depthAfterCrystal += Time.deltaTime * velocity;
                    // Shown to two decimal places, so 12.345 displays as 12.35 and 12.5 as 12.5.
                    depth.text = (Mathf.Round(depthValue * 100) / 100).ToString();
                    velocity += Time.deltaTime * 0.15f * accel;
                    velocity = Mathf.Clamp(velocity, velocityMin, velocityMax);

                    // The player stays in place while the map moves the opposite way along the
                    // facing direction.
                    map.position -= transform.forward * velocity * Time.deltaTime * velocityMult;

                    RaycastHit hit;
                    // Casts the player's sphere one radius ahead. When nothing is hit, hit keeps
                    // its default with a null collider, which the next check relies on.
                    Physics.SphereCast(playerCollider.transform.position, playerCollider.radius, transform.forward, out hit, playerCollider.radius, canBeHitBy);
                    if (hit.collider != null)
                    {
                        // Listeners get every hit object before its tag is examined.
                        touchedObject.Invoke(hit.collider.gameObject);
                        if (hit.collider.CompareTag("Resource"))
                        {
                            if (hit.collider.GetComponent<Resource>() != null)
                            {
                                if (!countResource)
                                {
                                    countResource = true;
                                }
                                // Only crystal pickups count toward resourcesInThisDive and tint
                                // the break particles with the crystal's material.
                                if (hit.collider.GetComponent<Resource>().material == "crystal")
                                {
                                    resourcesInThisDive ++;
                                    pickBreakParticle.GetComponent<ParticleSystemRenderer>().material = hit.collider.GetComponentInChildren<MeshRenderer>().material;
                                    pickBreakParticle.GetComponent<ParticleSystemRenderer>().trailMaterial = hit.collider.GetComponentInChildren<MeshRenderer>().material;
                                    pickBreakParticle.Play();
                                }
                                // Event-currency pickups are saved to PlayerPrefs at once, under
                                // the name EventSwitcher set.
                                if (hit.collider.GetComponent<Resource>().material == eventPointName)
                                {
                                    eventPointThisDive++;
                                    PlayerPrefs.SetInt(eventPointName, PlayerPrefs.GetInt(eventPointName)+1);
                                }
                                pick.Play("Hit");
                                
                                audio[4].Play();

                                // Deactivating takes the collider out of later casts at once,
                                // because the parent's Destroy takes effect only at the end of the
                                // frame.
                                hit.collider.transform.gameObject.SetActive(false);

                                gs.transform.Find("ItemPickupFlash").GetComponent<Animator>().Play("ItemPickup");

                                Destroy(hit.collider.transform.parent.gameObject);
                                depthAfterCrystal = 0;
                            }
                        }
                        else if (hit.collider.CompareTag("Obstacle"))
                        {
                            if (!ignoreDamage)
                            {
                                Debug.Log(hit.collider.name);

                                // This step's crash block below then plays the death effects and
                                // moves the state on.
                                gs.State = State.Crashed;
                            }
                        }
                        else if (hit.collider.CompareTag("Wall"))
                        {
                            // Walls do not end the run; they reveal their child named wall.
                            hit.collider.transform.Find("wall").gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        countResource = false;

                        RaycastHit closeCallHit;
                        // Near-miss check using a sphere 0.2 larger over the same distance. It
                        // runs only when the normal cast missed, so a close call never fires
                        // alongside a hit.
                        Physics.SphereCast(playerCollider.transform.position, playerCollider.radius+0.2f, transform.forward, out closeCallHit, playerCollider.radius, canBeHitBy);

                        if (closeCallHit.collider != null)
                        {
                            closeCallObject.Invoke(closeCallHit.collider.gameObject);
                        }
                    }
                }
            }
        }

        // Crashed lasts one step: the death sound and animation play once and the state moves to
        // Dead. Every later step in Dead calls the death screen.
        if (gs.State == State.Crashed)
        {
            if (!playDth)
            {
                audio[3].Play();

                if (gameDebug != null)
                {
                    gameDebug.Log("Game state is 2");
                }

                audio[1].Stop();
                GeneralAnimator.Play("Death");

                playDth = true;
            }
            gs.setState(State.Dead);
        }

        if (gs.State == State.Dead)
        {
            deathScreen.DoOnDeathScreen();
        }

        // After Restart, the door sound plays once and the scene reloads once more than a second
        // has passed.
        if (restart)
        {
            ReloadSceneDelay += Time.deltaTime;
            if (!playDoorSound)
            {
                audio[7].Play();
                playDoorSound = true;
            }

            if (ReloadSceneDelay > 1f)
            {
                SceneManager.LoadScene("SampleScene");
            }
        }
    }

    void SetHandSide()
    {
        // A handSide of 0, which is also the value when unset, mirrors the pick's parent on the x
        // axis.
        if (PlayerPrefs.GetInt("handSide") == 0)
        {
            pick.transform.parent.transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            pick.transform.parent.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    void ValuesFromPrefs()
    {
        sensitivity = PlayerPrefs.GetFloat("sens");
        InputMethod = PlayerPrefs.GetInt("inpt");
    }

    void DoStartGame()
    {
        // The outside light and the menu UI are removed two seconds after the run starts.
        Destroy(OutsideLight.gameObject, 2f);
        for (int i = 0; i < MenuUI.Length; i++)
        {
            Destroy(MenuUI[i], 2f);
        }
        audio[0].Stop();
        audio[1].Play();
        transform.parent.GetComponent<Animator>().Play("Start");
        body.Play("Start");
    }

    void DoEnableJoistick()
    {
        // Only methods 0 and 1 change the joystick; with method 2 it keeps its last state.
        switch (InputMethod)
        {
            case 0://drag
                variableJoystick.gameObject.SetActive(false);
                break;
            case 1:
                variableJoystick.gameObject.SetActive(true);
                break;
        }
    }

    #region Respawn
    /// <summary>
    /// Resuming needs a full press and release plus more than one second since Respawn. A tap made
    /// within that first second still counts and resumes as soon as the second passes. Resuming
    /// sets the state back to Running, restarts entry 1 and clears all respawn tracking.
    /// </summary>
    void DoAfterRespawn()
    {
        respawnTime += Time.deltaTime;
        if (Input.GetMouseButtonDown(0))
        {
            tappedAfterRespawn = 1;
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (tappedAfterRespawn == 1)
            {
                tappedAfterRespawn = 2;
            }
        }

        if (respawnTime > 1f)
        {
            if (tappedAfterRespawn == 2)
            {
                gs.setState(State.Running);

                if (gameDebug != null)
                {
                    gameDebug.Log("6 game state set");
                }
                audio[1].Play();
                playDth = false;
                respawnTime = 0;
                tappedAfterRespawn = 0;
                respawn = false;
            }
        }
    }

    /// <summary>
    /// Ignored while a respawn is pending, so repeated calls do not replay the animation or shift
    /// the map again. The map is moved by the player's position minus currentChunk's. With the
    /// player at (0,0,0) and the chunk at (0,0,12), the map shifts by −12 on z.
    /// </summary>
    public void Respawn()
    {

        Debug.Log("RESPAWN invoked");

        if (gameDebug != null)
        {
            gameDebug.Log("2 Respawn called");
        }

        if (!respawn)
        {
            
                GeneralAnimator.Play("Respawn");
                ContinueButton.Hide();
            
            if (currentChunk != null)
            {
                map.position = map.position + transform.position - currentChunk.position;
            }
            respawnTime = 0;
            // Update sees this flag and starts calling DoAfterRespawn.
            respawn = true;
        }
        
    }
    #endregion Respawn
    /// <summary>
    /// Only sets a flag; FixedUpdate plays the door sound and reloads the scene a second later.
    /// </summary>
    public void Restart()
    {
        restart = true;
    }

    public void ToggleMusic()
    {
        // Flips the flag between 1 and 0. An unset value reads 0, so the first toggle turns music
        // on.
        PlayerPrefs.SetInt("music", PlayerPrefs.GetInt("music") == 1 ? 0 : 1);
        SetMusic();
    }

    void SetMusic()
    {
        for (int i = 0; i < musicIndexiInAudio.Length; i++)
        {
            // The volume is the stored flag itself: 1 is full volume and 0 is silent.
            audio[musicIndexiInAudio[i]].volume = PlayerPrefs.GetInt("music");
        }
    }
}
