/*
 * Runs the scripted sequence of the main scene as a chain of coroutines. Start locks the player
 * and controls, then re-enables the player after a short transition. Picking up the headset starts
 * dialogue1, which plays the hatch button's lid opening and sets canOpenHatch. The hatch press
 * runs OnHatchPress, which leads into dialogue2. dialogue2 sets returningEquipment, and Update
 * then slides the crane and sample case into place before the crane and laser are turned on.
 * dialogue4 puts the headset back and opens the airlock, and dialogue5 plays the ending and
 * credits, then loads the menu scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class linearHost : MonoBehaviour
{
    public optionsHost options;
    public GameObject creditsParent;
    public bool canOpenHatch = true;
    public entityHost entity;
    public operatorManual manual;
    public permissions permsScript;
    public Light light_case;
    public AudioSource speaker_radio;
    public AudioSource speaker_finalmusic;
    public transition transScript;
    public craneController crane;
    public GameObject craneParent;
    public float desiredDuration_crane = 3f;
    public GameObject caseParent;
    public float desiredDuration_case = 3f;
    public GameObject laserObject;
    public GameObject controlBlockerParent;
    public GameObject headsetParent;
    GameObject trig_headset;
    public AudioSource speaker_putdownheadset;
    [Header("HATCH SHIT")]
    public Animator anim_button;
    public AudioSource speaker_lid;
    public AudioClip lid_open;
    public AudioClip lid_close;
    public Animator anim_hatch;
    public AudioSource speaker_hatch;
    public AudioSource speaker_creepy;
    public Animator anim_spiders;
    public AudioSource speaker_scuttle;
    [Header("DIALOGUE")]
    public GameObject ui_interacthint;
    public AudioSource speaker_dialogue;
    public AudioClip sound_line2_openUpTheHatch;
    public AudioClip sound_line3_beginTheSampleDraw;
    public AudioClip sound_line4_beCarefulWithHandling;
    public AudioClip sound_line5_goPickUpTheSample;
    public AudioClip sound_line6_GoodJob;
    public TMP_Text sub;
    [Header("ENVIRONMENTAL")]
    public AudioSource speaker_finalradio;
    public AudioSource speaker_drag;
    public Animator anim_roofScuttle;
    public AudioSource speaker_roofScuttle;
    public AudioSource speaker_bangScuttle;
    public Animator anim_windowScuttle;
    public GameObject obj_windowSpider;
    public AudioSource speaker_windowScuttle;
    public GameObject window_normal;
    public GameObject window_cracked;
    public AudioSource speaker_glasscrack;
    public AudioSource speaker_finalspider;
    public Animator anim_finalspider;
    public GameObject obj_finalspider;
    [Header("AIRLOCK SHIT")]
    public AudioSource speaker_airlockAmbience;
    public AudioSource speaker_mainAmbienceHum;
    public airlockHost airlock;

    float elapsedTime_crane = 0;
    float elapsedTime_case = 0;
    bool returningEquipment;
    public Vector3 pos_craneArrived;
    public Vector3 pos_caseArrived;
    Vector3 pos_startCrane;
    Vector3 pos_startCase;
    public AudioSource speaker_cranedown;
    bool fs1;
    bool fs2;

    /// <summary>
    /// Start positions are recorded here because ReturnEquipment lerps from them. The control
    /// blocker stays on until dialogue2 removes it.
    /// </summary>
    void Start()
    {
        options.playerCanChangeSettings = true;

        trig_headset = headsetParent.transform.GetChild(0).gameObject;

        permsScript.disablePlayer();
        controlBlockerParent.SetActive(true);
        laserObject.SetActive(false);
        canOpenHatch = false;
        StartCoroutine(OnStartCoroutine());
        crane.operating = false;

        pos_startCrane = craneParent.transform.position;
        pos_startCase = caseParent.transform.position;
    }

    IEnumerator OnStartCoroutine()
    {
        // After 1.5 s the player is enabled and the transition runs. A second later the interact
        // hint appears, and dialogue1 hides it again.
        yield return new WaitForSeconds(1.5f);
        permsScript.enablePlayer();
        transScript.FadeToOpaque();
        yield return new WaitForSeconds(1f);
        ui_interacthint.SetActive(true);

    }

    void Update()
    {
        // dialogue2 sets returningEquipment and ReturnEquipment clears it once the move completes,
        // so the slide only runs in between.
        if (returningEquipment) 
        {
            ReturnEquipment();
        }
    }

    void ReturnEquipment()
    {
        // fs1 limits the crane sound to a single Play for the whole move, since this method runs
        // every frame.
        if (fs1 == false)
        {
            speaker_cranedown.Play();
            fs1 = true;
        }
        light_case.enabled = true;

        // Each object's fraction is its elapsed time over its duration; with the default 3 s,
        // after 1.5 s both sit halfway. Vector3.Lerp clamps the fraction at 1, so positions stop
        // at the arrival points.
        elapsedTime_crane += Time.deltaTime;
        float percentageComplete = elapsedTime_crane / desiredDuration_crane;
        craneParent.transform.position = Vector3.Lerp(pos_startCrane, pos_craneArrived, percentageComplete);
		elapsedTime_case += Time.deltaTime;
		percentageComplete = elapsedTime_case / desiredDuration_case;
        caseParent.transform.position = Vector3.Lerp(pos_startCase, pos_caseArrived, percentageComplete);
        // Completion is judged by the case's fraction alone, since percentageComplete now holds
        // that value. With equal durations both objects arrive on the same frame.
        if (percentageComplete > 1.0f)
        {
            EquipmentReturned();
            returningEquipment = false;
        }
    }
    /// <summary>
    /// crane.operating is set and the laser shown only after arrival, not during the slide.
    /// </summary>
    void EquipmentReturned()
    {
        speaker_cranedown.Stop();
        crane.operating = true;
        laserObject.SetActive(true);
    }

    /// <summary>
    /// Plays the lid opening on the hatch button, then allows the hatch one second later.
    /// </summary>
    IEnumerator OpenTheHatch()
    {
        yield return new WaitForSeconds(1f);
        anim_button.SetFloat("speed", 1f);
        speaker_lid.PlayOneShot(lid_open);
        yield return new WaitForSeconds(1f);
        canOpenHatch = true;
    }

    /// <summary>
    /// Each short wait after PlayOneShot puts the subtitle slightly behind the clip, and each
    /// longer wait holds a line on screen. Counting all waits, the hatch becomes usable about 24.4
    /// s after this starts: 22.44 s here plus 2 s in OpenTheHatch.
    /// </summary>
    public IEnumerator dialogue1_OpenTheHatch()
    {
        ui_interacthint.SetActive(false);
        yield return new WaitForSeconds(2f);
        speaker_dialogue.PlayOneShot(sound_line2_openUpTheHatch);
        yield return new WaitForSeconds(0.23f);
        sub.text = "Control room Alpha! First of all, congratulations on\nyour new position in the E.K.R.E Foundation!";
        yield return new WaitForSeconds(6.92f);
        sub.text = "My name is Konstantin, and I will be\nyour supervisor for this shift.";
        yield return new WaitForSeconds(4.27f);
        sub.text = "Let's start by opening up the nest covering,\nand then we can get down to business!";
        yield return new WaitForSeconds(4.66f);
        sub.text = "Your controls are hot, operator. Standing by.";
        yield return new WaitForSeconds(3.36f);
        sub.text = "";
        yield return new WaitForSeconds(1f);
        StartCoroutine(OpenTheHatch());
    }
    /// <summary>
    /// Starts the crane and case moving in and removes the control blocker. It fires the roof
    /// scuttle during the lines, allows the manual to be picked up when they end, and plays the
    /// banging a second later.
    /// </summary>
    public IEnumerator dialogue2_beginTheSampleDraw()
    {
        returningEquipment = true;
        speaker_dialogue.PlayOneShot(sound_line3_beginTheSampleDraw);
        yield return new WaitForSeconds(0.22f);
        sub.text = "Alright. Begin the sample draw procedure.";
        controlBlockerParent.SetActive(false);
        yield return new WaitForSeconds(3.11f);
        sub.text = "Lower the crane into the nest, and pull\nout the vessels. Then put them in the sample case.";
        Environmental_RoofScuttle();
        yield return new WaitForSeconds(5.75f);
        sub.text = "If you are unsure how to proceed, refer\nto the crane operator manual.";
        yield return new WaitForSeconds(4.99f);
        sub.text = "";
        manual.canPickUpManual = true;
        yield return new WaitForSeconds(1f);
        Environmental_Banging();
    }
    public IEnumerator dialogue3_beCarefulWithTheSamples()
    {
        speaker_dialogue.PlayOneShot(sound_line4_beCarefulWithHandling);
        yield return new WaitForSeconds(0.27f);
        sub.text = "Well done!";
        yield return new WaitForSeconds(1.4f);
        sub.text = "Now, I will remind you to be very careful\nwith handling these vessels.";
        yield return new WaitForSeconds(4.63f);
        sub.text = "Each one is worth over 1,000,000 Viatnemese dongs!";
        yield return new WaitForSeconds(3.81f);
        sub.text = "";
    }
    /// <summary>
    /// After the lines, the headset is put back with a sound, and a second later the crane-side
    /// airlock door opens.
    /// </summary>
    public IEnumerator dialogue4_theCraneIsBroken()
    {
        yield return new WaitForSeconds(4f);
        speaker_dialogue.PlayOneShot(sound_line5_goPickUpTheSample);
        yield return new WaitForSeconds(0.22f);
        sub.text = "Heh, heh. Alright. Okay, okay.\nThis is not your fault!";
        yield return new WaitForSeconds(4.23f);
        sub.text = "The crane seems to be broken. I'm afraid Mission Control\nwill not be happy about this. So, just...";
        yield return new WaitForSeconds(6.2f);
        sub.text = "Go down there, and put the sample\ninto the case yourself.";
        yield return new WaitForSeconds(3.38f);
        sub.text = "Don't worry about a thing, comrade. Most\nof the creatures that came out the nest are harmless.";
        yield return new WaitForSeconds(5.66f);
        sub.text = "Go pick up the sample. Standing by.";
        yield return new WaitForSeconds(2.83f);
        sub.text = "";
        yield return new WaitForSeconds(1f);
        speaker_putdownheadset.Play();
        headsetParent.SetActive(true);
        yield return new WaitForSeconds(1f);
        OpenAirlockDoor();
    }
    /// <summary>
    /// The ending runs about 29.7 s from start to loading the menu scene. Settings are locked
    /// before the final scare. Both window states are hidden, so the final spider shows whether or
    /// not the window scare ran. After the cut to black, the player is disabled and the other audio
    /// stopped, and the credits then show for 9 s.
    /// </summary>
    public IEnumerator dialogue5_goodJobComrade()
    {
        yield return new WaitForSeconds(2f);
        entity.EntityReveal();
        speaker_dialogue.PlayOneShot(sound_line6_GoodJob);
        yield return new WaitForSeconds(0.2f);
        sub.text = "Good job, comrade!";
        yield return new WaitForSeconds(1.85f);
        sub.text = "We might not have gotten all of the samples,\nbut for your first time-";
        yield return new WaitForSeconds(4.95f);
        sub.text = "...";
        speaker_finalradio.Play();
        yield return new WaitForSeconds(2.05f);
        sub.text = "What?";
        yield return new WaitForSeconds(1.39f);
        sub.text = "What is that?";
        yield return new WaitForSeconds(2f);
        sub.text = "";
        options.playerCanChangeSettings = false;
        yield return new WaitForSeconds(0.45f);
        window_normal.SetActive(false);
        window_cracked.SetActive(false);
        speaker_finalspider.Play();
        obj_finalspider.SetActive(true);
        anim_finalspider.SetFloat("speed", 1f);
        yield return new WaitForSeconds(0.85f);
        speaker_dialogue.Stop();
        transScript.CutToBlack();
        speaker_finalspider.Stop();
        permsScript.disablePlayer();
        speaker_mainAmbienceHum.Stop();
        speaker_radio.Stop();
        speaker_finalmusic.Stop();
        speaker_drag.Play();
        yield return new WaitForSeconds(3f);
        creditsParent.SetActive(true);
        yield return new WaitForSeconds(9f);
        creditsParent.SetActive(false);
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("menu");
    }

    public void OpenAirlockDoor()
    {
        airlock.OpenDoor("craneside");
        speaker_airlockAmbience.Play();
        airlock.enteringFirstTime = true;
    }
    /// <summary>
    /// Started by name from hatchButton. The first yield waits one frame. Then the lid closes, the
    /// hatch opens 2 s later and the spiders move 3 s after that. dialogue2 follows 11 s later, 16
    /// s after the frame wait in all.
    /// </summary>
    public IEnumerator OnHatchPress()
    {
        yield return null;
        print("on hatch press");
        anim_button.SetBool("close", true);
        speaker_lid.PlayOneShot(lid_close);
        yield return new WaitForSeconds(2f);
        speaker_hatch.Play();
        anim_hatch.SetFloat("speed", 1f);
        speaker_creepy.Play();
        yield return new WaitForSeconds(3f);
        anim_spiders.SetFloat("speed", 1f);
        speaker_scuttle.Play();
        yield return new WaitForSeconds(11f);
        StartCoroutine(dialogue2_beginTheSampleDraw());
    }
    public void Environmental_RoofScuttle()
    {
        speaker_roofScuttle.Play();
        anim_roofScuttle.SetFloat("speed", 1f);
    }
    public void Environmental_Banging()
    {
        speaker_bangScuttle.Play();
    }

    /// <summary>
    /// The window switches to its cracked state 1.3 s in, and the scuttling spider is destroyed at
    /// 3.3 s. dialogue5 later hides both window states.
    /// </summary>
    public IEnumerator Environmental_WindowScare()
    {
        anim_windowScuttle.SetFloat("speed", 1f);
        yield return new WaitForSeconds(0.5f);
        speaker_windowScuttle.Play();
        yield return new WaitForSeconds(0.8f);
        window_normal.SetActive(false);
        window_cracked.SetActive(true);
        speaker_glasscrack.Play();
        yield return new WaitForSeconds(2f);
        Destroy(obj_windowSpider);
    }
}
