/*
 * Runs the panda bath with the pointer through raycasts on set layers. Layer 12 holds objects to
 * pick up, layer 11 is the surface they are dragged on, layer 9 is the panda, and layer 10 is the
 * shower liana. Soap rubbed on the panda spawns bubbles from a pool of 60 and adds cleanliness.
 * Tapping the liana rinses the bubbles away and moves on to the towel step. The towel then plays
 * petting animations, and a shine once cleanliness is high. allAnimator[0], [1] and [2] light up
 * the soap, water and towel prompts in turn.
 */
using UnityEngine;

public class ShowerScript : MonoBehaviour {

    public Transform currTransform;
    public GameObject soap_bull;
    public ParticleSystem showerParticles;
    public ParticleSystem headWaterParticles;
    public ParticleSystem bodyWaterParticles;
    public Animator lianaAnimator;
    public PandaAnimationScript pandaAnimation;
    public PandaStatsScript pandaStats;
    public Animator[] allAnimator;
    public ParticleSystem particleShine;
    public step currStep;
    public TutorialScript tutorial;

    /// <summary>
    /// This holds the held object's name and is empty when nothing is held. The soap and towel
    /// branches compare against it.
    /// </summary>
    private string nameObject;
    private Vector3 savPos;
    private bool objectOn;
    /// <summary>
    /// A realtime timestamp that lets bubbles spawn at most once every 0.1 s.
    /// </summary>
    private float timeSoap;
    private int count;
    private SoapBullScript[] allBull;
    /// <summary>
    /// Cleanliness gained from soap since the last shower. CleanPanda adds it to myClean a second
    /// time. For example, 10 bubbles give +1500 while soaping and +1500 more on the shower.
    /// </summary>
    private int maxCleanSoap;
    private SoundsScript sounds;

    public enum step {
        soap,
        water,
        towel
    }

    private void Awake() {
        // The 60 bubbles are built once and reused in a cycle through count.
        allBull = new SoapBullScript[60];

        for (int i = 0; i < allBull.Length; i++) {
            GameObject tmpObj = Instantiate(soap_bull, Vector3.zero, Quaternion.identity) as GameObject;
            allBull[i] = tmpObj.GetComponent<SoapBullScript>();
            allBull[i].gameObject.SetActive(false);
        }

        sounds = SoundsScript.GetInstance();

    }

    private void Start() {
        currStep = step.soap;
    }

    public void OnEnable() {
        allAnimator[0].SetBool("light", true);
    }

    public void OnDisable() {
        // Bubbles are parented to the panda when placed, so they are detached here and hidden.
        foreach (SoapBullScript soap in allBull) {
            if (soap) {
                soap.transform.parent = null;
                soap.gameObject.SetActive(false);
            }
        }

        ResetObject();
    }

    private void Update() {

        // All touch input is ignored while the panda sleeps.
        if (PandaSleepScript.sleep) return;

        if (Input.GetButtonDown("Fire1")) {
            // Hit liana/adn down
            DownTouch();
        }

        if (Input.GetButton("Fire1")) {
            Curr_touch();
        }

        if (Input.GetButtonUp("Fire1")) {
            // Letting go puts the held object back where it was picked up.
            if (currTransform) ResetObject();
        }
    }

    private void ResetObject() {
        objectOn = false;
        if (currTransform) currTransform.position = savPos;
        PandaAnimationScript.objectOn = false;
        pandaAnimation.StopLoop(PandaAnimationScript.animations.pet_head);
        pandaAnimation.StopLoop(PandaAnimationScript.animations.close_eyes);
        nameObject = string.Empty;
        sounds.StopLong(9);
        sounds.StopLong(10);
    }

    private void HideAllAnim() {
        foreach (Animator animator in allAnimator) {
            animator.SetBool("light", false);
        }
    }

    public void DownTouch() {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // 1 << 10 limits the ray to layer 10 only, which is where the liana is.
        if(Physics.Raycast(ray, out hit, 1000, 1 << 10)){
            if (hit.transform.name == "liana_shower") {
                CleanPanda();
                sounds.PlaySound(62, 0.4f);

                if (TutorialScript.isActive) tutorial.ValidClean();
            }
        }
    }

    public void Curr_touch() {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Something can only be picked up while nothing is held, and savPos records where it goes
        // back to.
        if (Physics.Raycast(ray, out hit, 200, 1 << 12) && !objectOn) {
            objectOn = true;
            nameObject = hit.transform.name;
            savPos = hit.transform.position;
            currTransform = hit.transform;
            PandaAnimationScript.objectOn = true;

            if (nameObject == "Soap") allAnimator[0].SetBool("light", false);
            else if (nameObject == "Towel") allAnimator[2].SetBool("light", false);
        }

        // Drag and drop
        if (objectOn && Physics.Raycast(ray, out hit, 200, 1 << 11)) {
            // The object follows the drag surface, lifted 0.04 above the hit point.
            currTransform.position = hit.point + new Vector3(0, 0.04f, 0);
        }

        // Soap clean
        if (objectOn && Physics.Raycast(ray, out hit, 200, 1 << 9) && Time.realtimeSinceStartup > timeSoap && nameObject == "Soap") {
            timeSoap = Time.realtimeSinceStartup + 0.1f;

            // The index wraps so the oldest bubble is reused once all 60 are out.
            if (count >= allBull.Length) count = 0;
            allBull[count].gameObject.SetActive(true);
            allBull[count].transform.position = hit.point;
            allBull[count].transform.parent = hit.transform;
            count++;
            sounds.PlayLong(9);

            // The cap is checked before adding, so the total stops at 5100: 33 steps reach 4950,
            // then one more adds 150.
            if (maxCleanSoap < 5000) {
                pandaStats.myClean += 150;
                maxCleanSoap += 150;
            }

            // Only the exact count of 30 switches the prompt to the water step. After wrapping,
            // count can hit 30 again.
            if (count == 30) {
                HideAllAnim();
                allAnimator[1].SetBool("light", true);
            }
        }

        // Water clean
        if (Physics.Raycast(ray, out hit, 200, 1 << 9) && Time.realtimeSinceStartup > timeSoap && nameObject == "Towel") {
            headWaterParticles.Stop();
            bodyWaterParticles.Stop();
            sounds.PlayLong(10);

            // The shine starts only when myClean is at least 9000 and it is not already playing.
            // Each start lowers mySleep by 650.
            if (pandaStats.myClean >= 9000 && !particleShine.isPlaying) {
                pandaStats.mySleep -= 650;
                particleShine.Play();
                sounds.PlaySound(21, 0.1f);
            }

            pandaAnimation.StopRandomAnim();
            pandaAnimation.ForceAnimation(PandaAnimationScript.animations.face_close_eye, true);
            pandaAnimation.PlayLoop(PandaAnimationScript.animations.pet_head);
            pandaAnimation.PlayLoop(PandaAnimationScript.animations.close_eyes);
        }
    }

    private void CleanPanda() {
        lianaAnimator.Play("move_liana");
        showerParticles.Play();

        foreach (SoapBullScript soap in allBull) {
            // Only active bubbles are hidden, since a coroutine cannot be started on an inactive
            // object.
            if (soap.isActiveAndEnabled) soap.HideMe();
        }

        headWaterParticles.Play();
        bodyWaterParticles.Play();
        pandaAnimation.PlayAnimation(PandaAnimationScript.animations.event_happy, 0.03f, false);
        HideAllAnim();
        allAnimator[2].SetBool("light", true);
        // The saved soap total is added and then both counters are reset, so the next soap round
        // starts from zero.
        currStep = step.towel;
        pandaStats.myClean += maxCleanSoap;
        maxCleanSoap = 0;
        count = 0;
    }
}
