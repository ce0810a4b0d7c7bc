/*
 * Runs a tap-to-collect farm level. When an item is tapped and its kind still needs collecting,
 * the code adds to a shared static counter for that kind and recomputes that kind's cash from a
 * fixed price. It also plays a sound, moves one shared sparkle effect onto the item, fires the
 * Stars animation and shows "count / target" in the ItemBar. The counters, targets and cash values
 * are static, so every instance shares them, and BeginLevel must run before the first tap to zero
 * them and load the targets for the saved LevelID. Start only starts a looping wobble and caches
 * the finger object. OnMouseDown does the counting and then hides the tapped item or its whole
 * parent group.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

/// <summary>
/// Attach this to each collectable object. It needs a collider for OnMouseDown to fire. The
/// parent's name, or for corn the object's own name, decides which kind a tap counts as.
/// </summary>
public class CollectItem : MonoBehaviour {
    /// <summary>
    /// Each kind has three statics. Counter is how many have been counted, total is the level's
    /// target, and Cash is Counter times the kind's price. Cash is recomputed on each counted tap
    /// rather than added to.
    /// </summary>
    public static int pumpkinCounter = 0;
    public static int totalPumpkin = 0, pumpkinCash = 0;
    public static int watermelonCounter = 0;
    public static int totalWatermelon = 0, watermelonCash = 0;
    public static int carrotCounter = 0;
    public static int totalCarrot = 0, carrotCash = 0;
    public static int cabbageCounter = 0;
    public static int totalCabbage = 0, cabbageCash = 0;
    public static int cornCounter = 0;
    public static int totalCorn = 0, cornCash = 0;
    public static int eggCounter = 0;
    public static int totalEgg = 0, eggCash = 0;
    public static int milkCounter = 0;
    public static int totalMilk = 0, milkCash = 0;
    public static int meatCounter = 0;
    public static int totalMeat = 0, meatCash = 0;
    
    /// <summary>
    /// Fetched from FarmCamera on this instance's first tap, then reused.
    /// </summary>
    AudioSource audioSource;
    /// <summary>
    /// The index depends on the kind: 0 for pumpkin, watermelon and meat, 1 for corn and milk, 2
    /// for carrot and cabbage, and 3 for egg. A tapped egg therefore needs at least four clips
    /// here.
    /// </summary>
    public AudioClip[] audioClip;
    GameObject finger;
    /// <summary>
    /// Set true by any counted tap, and set back to false only in ResetCounters. This class never
    /// reads it.
    /// </summary>
    public static bool fingerAnimation;
    Animator stars;
    /// <summary>
    /// One sparkle object serves every item, and each counted tap moves it to the tapped item. It
    /// is static so every instance uses the one that BeginLevel found.
    /// </summary>
    static GameObject whiteSparkles;

    /// <summary>
    /// totalItems is the number of kinds given a nonzero target by ItemsToBeCollected.
    /// collectedItems is only ever zeroed in this class.
    /// </summary>
    public static int totalItems = 0, collectedItems = 0;

    /// <summary>
    /// GameObjectives runs this once, when the level's play begins, so the shared static counters
    /// are zeroed and set before any item starts and keep their counts while later tasks start.
    /// ResetCounters must come first: the level cases set only some targets and rely on the reset
    /// to leave the others at 0, and the default case never sets totalItems. The sparkles are
    /// found here, while still active, as each tap's sparkles hide themselves when their clip ends.
    /// </summary>
    public static void BeginLevel() {
        ResetCounters();
        ItemsToBeCollected(PlayerPrefs.GetInt("LevelID"));
        whiteSparkles = GameObject.Find("WhiteSparkles");
    }

    void Start() {
        // Loops a punch rotation of 10 on x, lasting one second, after a 0.3 second delay, so the
        // item keeps wobbling until it is hidden.
        iTween.PunchRotation(gameObject, iTween.Hash("x", 10f, "time", 1, "delay", 0.3f, "looptype", "loop", "easetype", iTween.EaseType.easeOutQuad));
        
        // Takes the Canvas's child at index 7 by position, so reordering the Canvas children
        // changes which object each counted tap hides.
        finger = GameObject.Find("Canvas").transform.GetChild(7).gameObject;
    }

    /// <summary>
    /// Unity calls this when the item's collider is clicked or tapped. Each kind's block below is
    /// an independent if. A block counts only when an active object has that kind's tag, the name
    /// matches, an active Stars object exists and the counter is below the target. GameObject.Find
    /// and FindWithTag skip inactive objects.
    /// </summary>
    void OnMouseDown() {
        if (audioSource == null) {
            audioSource = GameObject.Find("FarmCamera").GetComponent<AudioSource>();
        }

        // if item is pumpkin
        if (GameObject.FindWithTag("Pumpkin") && transform.parent.name.Contains("Pumpkin") &&
            GameObject.Find("Stars") && pumpkinCounter < totalPumpkin) {

            // If the target is already reached, or the level gives this kind a target of 0, this
            // block does not run and the tap is not counted.
            audioSource.PlayOneShot(audioClip[0]);
            // The finger is hidden on every counted tap, and nothing in this class shows it again.
            fingerAnimation = true;
            finger.SetActive(false);

            whiteSparkles.SetActive(true);
            // Parenting to the item, zeroing the local position and then unparenting leaves the
            // sparkles at the item's world position, because assigning parent keeps the world
            // position. Unparenting also keeps the sparkles from being switched off when the item
            // is deactivated further down.
            whiteSparkles.transform.parent = transform;
            whiteSparkles.transform.localPosition = new Vector3(0, 0, 0);
            whiteSparkles.transform.parent = null;
            whiteSparkles.GetComponent<Animator>().SetTrigger("Start");

            // The Stars Image is enabled before its Animator is triggered. The Find works only
            // because Stars is active, which the condition above already required.
            GameObject.Find("Stars").GetComponent<Image>().enabled = true;
            stars = GameObject.Find("Stars").GetComponent<Animator>();
            stars.SetTrigger("Start");

            pumpkinCounter++;
            // Cash is the running count times 100. For example, the third pumpkin sets pumpkinCash
            // to 300.
            pumpkinCash = pumpkinCounter * 100;

            // Writes the progress into ItemBar's first child, for example "3 / 10", and replays
            // its Animation. Every kind shares this one label, so it shows whichever kind was
            // tapped last.
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Text>().text = pumpkinCounter + " / " + totalPumpkin;
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Animation>().Play();
        }
        
        // if item is watermelon
        if (GameObject.FindWithTag("Watermelon") && transform.parent.name.Contains("Watermelon") &&
            GameObject.Find("Stars") && watermelonCounter < totalWatermelon) {

            audioSource.PlayOneShot(audioClip[0]);
            fingerAnimation = true;
            finger.SetActive(false);

            whiteSparkles.SetActive(true);
            whiteSparkles.transform.parent = transform;
            whiteSparkles.transform.localPosition = new Vector3(0, 0, 0);
            whiteSparkles.transform.parent = null;
            whiteSparkles.GetComponent<Animator>().SetTrigger("Start");

            GameObject.Find("Stars").GetComponent<Image>().enabled = true;
            stars = GameObject.Find("Stars").GetComponent<Animator>();
            stars.SetTrigger("Start");

            watermelonCounter++;
            // Watermelon is worth 200 each, so 10 collected gives 2000.
            watermelonCash = watermelonCounter * 200;
            
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Text>().text = watermelonCounter + " / " + totalWatermelon;
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Animation>().Play();
        }

        // if item is carrot
        if (GameObject.FindWithTag("Carrot") && transform.parent.name.Contains("Carrot") &&
            GameObject.Find("Stars") && carrotCounter < totalCarrot) {

            audioSource.PlayOneShot(audioClip[2]);
            fingerAnimation = true;
            finger.SetActive(false);

            whiteSparkles.SetActive(true);
            whiteSparkles.transform.parent = transform;
            whiteSparkles.transform.localPosition = new Vector3(0, 0, 0);
            whiteSparkles.transform.parent = null;
            whiteSparkles.GetComponent<Animator>().SetTrigger("Start");
            
            GameObject.Find("Stars").GetComponent<Image>().enabled = true;
            stars = GameObject.Find("Stars").GetComponent<Animator>();
            stars.SetTrigger("Start");            

            carrotCounter++;
            // Carrot is priced like pumpkin at 100 each, but further down a carrot tap hides the
            // whole parent group.
            carrotCash = carrotCounter * 100;

            
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Text>().text = carrotCounter + " / " + totalCarrot;
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Animation>().Play();
        }
        
        // if item is cabbage
        if (GameObject.FindWithTag("Cabbage") && transform.parent.name.Contains("Cabbage") &&
            GameObject.Find("Stars") && cabbageCounter < totalCabbage) {

            audioSource.PlayOneShot(audioClip[2]);
            fingerAnimation = true;
            finger.SetActive(false);

            whiteSparkles.SetActive(true);
            whiteSparkles.transform.parent = transform;
            whiteSparkles.transform.localPosition = new Vector3(0, 0, 0);
            whiteSparkles.transform.parent = null;
            whiteSparkles.GetComponent<Animator>().SetTrigger("Start");

            GameObject.Find("Stars").GetComponent<Image>().enabled = true;
            stars = GameObject.Find("Stars").GetComponent<Animator>();
            stars.SetTrigger("Start");

            cabbageCounter++;
            // Cabbage is worth 250 each.
            cabbageCash = cabbageCounter * 250;
            
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Text>().text = cabbageCounter + " / " + totalCabbage;
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Animation>().Play();
        }

        // if item is corn
        if (GameObject.FindWithTag("Corn") && transform.name.Contains("Corn") &&
            GameObject.Find("Stars") && cornCounter < totalCorn) {

            audioSource.PlayOneShot(audioClip[1]);
            fingerAnimation = true;
            finger.SetActive(false);

            whiteSparkles.SetActive(true);
            whiteSparkles.transform.parent = transform;
            whiteSparkles.transform.localPosition = new Vector3(0, 0, 0);
            whiteSparkles.transform.parent = null;
            whiteSparkles.GetComponent<Animator>().SetTrigger("Start");

            GameObject.Find("Stars").GetComponent<Image>().enabled = true;
            stars = GameObject.Find("Stars").GetComponent<Animator>();
            stars.SetTrigger("Start");

            cornCounter++;
            // Corn is worth 300 each, so the target of 10 gives 3000.
            cornCash = cornCounter * 300;
            
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Text>().text = cornCounter + " / " + totalCorn;
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Animation>().Play();
        }

        // if item is egg
        if (GameObject.FindWithTag("Egg") && transform.parent.name.Contains("Egg") &&
            GameObject.Find("Stars") && eggCounter < totalEgg) {

            audioSource.PlayOneShot(audioClip[3]);
            fingerAnimation = true;
            finger.SetActive(false);

            whiteSparkles.SetActive(true);
            whiteSparkles.transform.parent = transform;
            whiteSparkles.transform.localPosition = new Vector3(0, 0, 0);
            whiteSparkles.transform.parent = null;
            whiteSparkles.GetComponent<Animator>().SetTrigger("Start");

            GameObject.Find("Stars").GetComponent<Image>().enabled = true;
            stars = GameObject.Find("Stars").GetComponent<Animator>();
            stars.SetTrigger("Start");
            
            // Each egg tap counts four. With the target of 24 that the levels set, six taps go 4,
            // 8, 12, 16, 20, 24, and eggCash ends at 2400.
            eggCounter += 4;
            eggCash = eggCounter * 100;
            
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Text>().text = eggCounter + " / " + totalEgg;
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Animation>().Play();
        }

        // if item is milk
        if (GameObject.FindWithTag("Milk") && transform.parent.name.Contains("Milk") &&
            GameObject.Find("Stars") && milkCounter < totalMilk) {

            audioSource.PlayOneShot(audioClip[1]);
            fingerAnimation = true;
            finger.SetActive(false);

            whiteSparkles.SetActive(true);
            whiteSparkles.transform.parent = transform;
            whiteSparkles.transform.localPosition = new Vector3(0, 0, 0);
            whiteSparkles.transform.parent = null;
            whiteSparkles.GetComponent<Animator>().SetTrigger("Start");

            GameObject.Find("Stars").GetComponent<Image>().enabled = true;
            stars = GameObject.Find("Stars").GetComponent<Animator>();
            stars.SetTrigger("Start");
            
            milkCounter++;
            // Milk is worth 200 each, so the target of 9 gives 1800.
            milkCash = milkCounter * 200;

            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Text>().text = milkCounter + " / " + totalMilk;
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Animation>().Play();
        }

        // if item is meat
        if (GameObject.FindWithTag("Meat") && transform.parent.name.Contains("Meat") &&
            GameObject.Find("Stars") && meatCounter < totalMeat) {

            audioSource.PlayOneShot(audioClip[0]);
            fingerAnimation = true;
            finger.SetActive(false);

            whiteSparkles.SetActive(true);
            whiteSparkles.transform.parent = transform;
            whiteSparkles.transform.localPosition = new Vector3(0, 0, 0);
            whiteSparkles.transform.parent = null;
            whiteSparkles.GetComponent<Animator>().SetTrigger("Start");

            GameObject.Find("Stars").GetComponent<Image>().enabled = true;
            stars = GameObject.Find("Stars").GetComponent<Animator>();
            stars.SetTrigger("Start");            

            meatCounter++;
            // Meat is worth 1000 each, so the target of 4 gives 4000.
            meatCash = meatCounter * 1000;

            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Text>().text = meatCounter + " / " + totalMeat;
            GameObject.Find("ItemBar").transform.GetChild(0).GetComponent<Animation>().Play();
        }
        
        // After counting, carrot, egg and meat items hide their whole parent group, while the
        // other kinds hide only the tapped object. This step does not look at the counters, so a
        // tap after the target is reached still hides the item without counting it. Both branches
        // need an active Stars object.
        if ((transform.parent.name.Contains("Carrot") && GameObject.Find("Stars")) || 
            (transform.parent.name.Contains("Egg") && GameObject.Find("Stars")) ||
            (transform.parent.name.Contains("Meat") && GameObject.Find("Stars"))) {
                
            if (GameObject.FindWithTag("Carrot") && transform.parent.name.Contains("Carrot"))
                transform.parent.gameObject.SetActive(false);

            if (GameObject.FindWithTag("Egg") && transform.parent.name.Contains("Egg"))
                transform.parent.gameObject.SetActive(false);

            if (GameObject.FindWithTag("Meat") && transform.parent.name.Contains("Meat"))
                transform.parent.gameObject.SetActive(false);
        }
        else if (GameObject.Find("Stars")) {

            // In this branch the parent's name was already found to lack Carrot, Egg and Meat, so
            // only the tapped object is deactivated.
            if (GameObject.FindWithTag("Pumpkin") && transform.parent.name.Contains("Pumpkin"))
                gameObject.SetActive(false);
            
            if (GameObject.FindWithTag("Watermelon") && transform.parent.name.Contains("Watermelon"))
                gameObject.SetActive(false);
         
            if (GameObject.FindWithTag("Cabbage") && transform.parent.name.Contains("Cabbage"))
                gameObject.SetActive(false);
         
            // Corn again tests its own name here, to match its counting block.
            if (GameObject.FindWithTag("Corn") && transform.name.Contains("Corn"))
                gameObject.SetActive(false);
            
            if (GameObject.FindWithTag("Milk") && transform.parent.name.Contains("Milk"))
                gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets the targets for the level index read from PlayerPrefs under "LevelID". Most cases set
    /// only some targets and leave the rest to ResetCounters. totalItems equals the number of kinds
    /// given a nonzero target: case 4 sets cabbage 10, egg 24 and milk 9, so it sets 3.
    /// </summary>
    static void ItemsToBeCollected(int levelID) {
        switch (levelID)
        {   
            case 0:
                totalPumpkin = 10;
                totalItems = 1;
            break;

            case 1:
                totalPumpkin = 10;
                totalWatermelon = 0;
                totalCarrot = 10;
                totalItems = 2;
            break;

            case 2:
                totalPumpkin = 0;
                totalWatermelon = 0;
                totalCarrot = 10;
                totalCabbage = 0;
                // Every level that has eggs sets 24, a multiple of the four counted per egg tap.
                totalEgg = 24;
                totalItems = 2;
            break;

            case 3:
                totalPumpkin = 0;
                totalWatermelon = 10;
                totalCarrot = 0;
                totalCabbage = 0;
                totalEgg = 0;
                // Every level that has milk sets 9, counted one per tap.
                totalMilk = 9;
                totalItems = 2;
            break;

            case 4:
                totalPumpkin = 0;
                totalWatermelon = 0;
                totalCarrot = 0;
                totalCabbage = 10;
                totalEgg = 24;
                totalMilk = 9;
                totalItems = 3;
            break;

            case 5:
                totalPumpkin = 10;
                totalWatermelon = 10;
                totalCarrot = 0;
                totalCabbage = 10;
                totalItems = 3;
            break;

            case 6:
                totalPumpkin = 0;
                totalWatermelon = 0;
                totalCarrot = 0;
                totalCabbage = 10;
                totalEgg = 24;
                totalMilk = 9;
                totalMeat = 4;
                totalItems = 4;
            break;

            case 7:
                totalPumpkin = 0;
                totalWatermelon = 0;
                totalCarrot = 10;
                totalCabbage = 10;
                totalEgg = 0;
                totalMilk = 9;
                totalMeat = 0;
                totalCorn = 10;
                totalItems = 4;
            break;

            case 8:
                totalPumpkin = 10;
                totalWatermelon = 10;
                totalCarrot = 10;
                totalCabbage = 10;
                totalEgg = 24;
                totalItems = 5;
            break;

            case 9:
                totalPumpkin = 0;
                totalWatermelon = 0;
                totalCarrot = 0;
                totalCabbage = 10;
                totalEgg = 24;
                totalMilk = 9;
                totalMeat = 4;
                totalCorn = 10;
                totalItems = 5;
            break;

            case 10:
                totalPumpkin = 10;
                totalWatermelon = 10;
                totalCarrot = 10;
                totalCabbage = 10;
                totalEgg = 24;
                totalMilk = 9;
                totalMeat = 0;
                totalCorn = 10;
                totalItems = 7;
            break;

            // A LevelID outside 0 to 10 leaves every target at 0. No block in OnMouseDown can then
            // count a tap, though the hiding step still hides tapped items while Stars is active.
            default:
                totalPumpkin = 0;
                totalWatermelon = 0;
                totalCarrot = 0;
                totalCabbage = 0;
                totalCorn = 0;
                totalEgg = 0;
                totalMilk = 0;
                totalMeat = 0;
            break;
        }
    }

    /// <summary>
    /// Static fields keep their values across scene loads in Unity. Without this zeroing, the next
    /// level would start from the previous counts, targets and cash. Any target the level switch
    /// does not set stays at 0 from here.
    /// </summary>
    static void ResetCounters() {
        pumpkinCounter = 0;
        totalPumpkin = 0;
        pumpkinCash = 0;

        watermelonCounter = 0;
        totalWatermelon = 0;
        watermelonCash = 0;

        carrotCounter = 0;
        totalCarrot = 0;
        carrotCash = 0;

        cabbageCounter = 0;
        totalCabbage = 0;
        cabbageCash = 0;

        cornCounter = 0;
        totalCorn = 0;
        cornCash = 0;

        eggCounter = 0;
        totalEgg = 0;
        eggCash = 0;

        milkCounter = 0;
        totalMilk = 0;
        milkCash = 0;

        meatCounter = 0;
        totalMeat = 0;
        meatCash = 0;

        totalItems = 0;
        collectedItems = 0;

        // Cleared so that a new level starts with no counted tap recorded.
        fingerAnimation = false;
    }
}
