/*
 * Builds every object the gameplay scripts look for, by field or by child index. It wires them
 * into the _Manager's GameControls, GameObjectives, GamePlay and TimeCounter, then hides what must
 * start hidden. Tests construct it first, then step Engine and call the controls' handlers. Truck
 * and Pickup read back the driven truck, and StartCollecting and Tap replay the player's first
 * moves. Child order matters throughout, since several fields and the tests reach objects by
 * index.
 */
using UnityEngine;
using UnityEngine.UI;
using static Scene;

// The gameplay screen's objects as its scene holds them, for level 0: ten pumpkins to collect,
// then the drive to the pumpkin drop-off. The fields are the objects the tests look at.
public class Gameplay
{
    public GameControls controls;
    public GameObjectives objectives;
    public GameObject manager, farmCamera, vehicleCamera, skip, cashBar, timeBar, lifeBar, itemBar, stars, finger;
    public GameObject instruction, pauseMenu, storageDialog, lifeDamage, objectiveDialog, orderBar, deliveredCash, rays;
    public GameObject level, pumpkinTask, drive, dropOff;
    /// <summary>
    /// Index 0 serves truck choice 1 and index 1 serves truck choice 4 in the tests: the intro uses
    /// farmTrucks and the drive uses targets.
    /// </summary>
    public GameObject[] farmTrucks = new GameObject[2], targets = new GameObject[2], pumpkins = new GameObject[10];
    /// <summary>
    /// Named Truck1 to Truck6. The tests expect truck choice 1 to show Truck1 and choice 4 to show
    /// Truck4.
    /// </summary>
    public Material[] materials = new Material[6];

    // Loading opens the gameplay screen as level 6. A later level ID puts empty levels before
    // this one, so that it stands at its index.
    public Gameplay (int truck = 1, string cash = "1000", int levelID = 0)
    {
        // The level is loaded and the preferences saved before the first Engine frame, so the
        // scripts find them then; the cash bar shows the given cash after one frame.
        Application.LoadLevel (6);
        PlayerPrefs.SetInt ("Truck", truck);
        PlayerPrefs.SetInt ("LevelID", levelID);
        PlayerPrefs.SetString ("Cash", cash);
        for (int i = 0; i < 6; i++)
            materials[i] = new Material { name = "Truck" + (i + 1) };

        var canvas = Make ("Canvas");
        skip = Make ("Skip", canvas);
        // Labelled puts a text child at index 0, so Fuel becomes the time bar's child 1, which the
        // timer's fuelBar uses.
        cashBar = Labelled ("CashBar", "", canvas);
        timeBar = Labelled ("TimeBar", "", canvas);
        Make ("Fuel", timeBar, typeof (RectTransform));
        // Heart is child 0 and Lives child 1, and the lives count shows on child 1 (for example
        // X6).
        lifeBar = Make ("LifeBar", canvas);
        Make ("Heart", lifeBar);
        Make ("Lives", lifeBar, typeof (Text));
        itemBar = Labelled ("ItemBar", "", canvas);
        itemBar.transform.GetChild (0).gameObject.AddComponent<Animation> ();
        stars = Make ("Stars", canvas, typeof (Image), typeof (Animator), typeof (StarsAnimation));
        instruction = Make ("Instruction", canvas);
        Make ("Start", instruction);
        finger = Picture ("Finger", "2D/GamePlay/Finger1", canvas);
        pauseMenu = Make ("PauseMenu", canvas);
        storageDialog = Make ("StorageDialog", canvas);
        // The revive dialog's label starts at 5 and becomes its countdown text through
        // rewardedVideoTime.
        lifeDamage = Labelled ("LifeDamage", "5", canvas);
        // The dialog's children are in this order: Title 0, ObjectiveText 1, DialogCharacter 2, Go
        // 3, ItemIcon 4. GamePlay, GameControls and the tests reach them by these indices.
        objectiveDialog = Make ("ObjectiveDialog", canvas);
        Make ("Title", objectiveDialog);
        Make ("ObjectiveText", objectiveDialog, typeof (Text));
        Picture ("DialogCharacter", "2D/MainMenu/Character01", objectiveDialog);
        Make ("Go", objectiveDialog);
        Picture ("ItemIcon", "", objectiveDialog);
        orderBar = Picture ("OrderBar", "", canvas);
        deliveredCash = Labelled ("DeliveredCash", "", canvas);
        deliveredCash.AddComponent<CashCounter> ();
        rays = Make ("Rays", canvas, typeof (Image), typeof (AudioSource));
        rays.GetComponent<AudioSource> ().clip = new AudioClip { name = "rays" };
        var buttons = new GameObject[4];
        for (int i = 0; i < 4; i++)
            buttons[i] = Make (new[] { "Camera", "Race", "Brake", "Steering" }[i], canvas);
        // WhiteSparkles is a root object with no field. Tests find it by name, and it is gone
        // after its last animation end.
        var sparkles = Make ("WhiteSparkles", null, typeof (Animator), typeof (SparklesAnimation));

        farmCamera = Make ("FarmCamera", null, typeof (Animation), typeof (AudioSource), typeof (FarmCamera));
        vehicleCamera = Make ("VehicleCamera", null, typeof (VehicleCamera), typeof (AudioSource));
        Make ("Rain", vehicleCamera);
        // A two-point route from the origin to z 20 that both farm trucks follow through hoMove.
        var track = Make ("FarmTrack", null, typeof (PathManager));
        var start = Make ("Start point", track);
        var end = Make ("End point", track);
        end.transform.position = new Vector3 (0, 0, 20);
        track.GetComponent<PathManager> ().waypoints = new[] { start.transform, end.transform };
        for (int t = 0; t < 2; t++)
        {
            farmTrucks[t] = Make ("FarmTruck" + (t + 1), null, typeof (hoMove));
            farmTrucks[t].GetComponent<hoMove> ().pathContainer = track.GetComponent<PathManager> ();
            var body = Make ("Body", farmTrucks[t], typeof (MeshRenderer));
            // Only the second farm truck gets five parts under its body, and part 4 is where the
            // chosen material is checked.
            for (int i = 0; t == 1 && i < 5; i++)
                Make ("Part" + i, body, typeof (MeshRenderer));
            Make ("Intro", farmTrucks[t], typeof (Animation));

            // Each drive truck has eight wheels as children 0 to 7, Cargo as child 8 and Pickup as
            // child 9. Truck, Pickup and itemBoxes all depend on this order.
            targets[t] = Make ("Truck" + (t + 1), null, typeof (Rigidbody), typeof (PlayerLife), typeof (VehiclePhysics));
            targets[t].tag = "car";
            targets[t].GetComponent<PlayerLife> ().lifeBar = lifeBar;
            for (int i = 0; i < 8; i++)
                Make ("Wheel" + i, targets[t]);
            var cargo = Make ("Cargo", targets[t], typeof (MeshRenderer));
            // Truck1's cargo has 12 boxes with the first 4 shown, and Truck2's has 13 with the
            // first 5 shown. The hidden rest become the item boxes.
            for (int i = 0; i < 12 + t; i++)
                Make ("Box" + i, cargo, typeof (MeshRenderer)).SetActive (i < 4 + t);
            Make ("Pickup", targets[t], typeof (Collider)).tag = "Pickup";
            targets[t].SetActive (false);
        }

        var levels = Make ("Levels");
        for (int i = 0; i < levelID; i++)
            Make ("Level" + i, levels);
        level = Make ("Level" + levelID, levels);
        pumpkinTask = Make ("Pumpkins", level);
        pumpkinTask.tag = "Pumpkin";
        for (int i = 0; i < 10; i++)
        {
            pumpkins[i] = Make ("Pumpkin" + i, pumpkinTask, typeof (Collider), typeof (CollectItem));
            pumpkins[i].GetComponent<CollectItem> ().audioClip = new AudioClip[4];
        }
        // The drive is tagged Drive and holds the pumpkin drop-off, whose Pumpkin tag pairs it
        // with the pumpkin task.
        drive = Make ("DT", level);
        drive.tag = "Drive";
        dropOff = Make ("PumpkinShop", drive, typeof (Collider), typeof (DeliverItem));
        dropOff.tag = "Pumpkin";
        var deliver = dropOff.GetComponent<DeliverItem> ();
        deliver.orderBar = orderBar;
        deliver.carHorn = new AudioClip { name = "carHorn" };
        // The level and both tasks start hidden. After StartCollecting the pumpkin task is shown,
        // and the drive appears once that task ends.
        level.SetActive (false);
        pumpkinTask.SetActive (false);
        drive.SetActive (false);

        // The manager is made after every object it points to, so all its fields are set before
        // the first frame.
        manager = Make ("_Manager", null, typeof (GameControls), typeof (GameObjectives), typeof (GamePlay), typeof (TimeCounter));
        controls = manager.GetComponent<GameControls> ();
        objectives = manager.GetComponent<GameObjectives> ();
        // Objectives stay off until the intro ends or Skip is pressed.
        objectives.enabled = false;
        objectives.objectiveDialog = objectiveDialog.transform;
        var play = manager.GetComponent<GamePlay> ();
        play.objectiveDialog = objectiveDialog;
        play.itemBar = itemBar;
        play.audioClip = new AudioClip[2];
        play.audioSource = farmCamera.GetComponent<AudioSource> ();
        play.dialogCharacter = objectiveDialog.transform.GetChild (2).gameObject;
        // itemBoxes covers both trucks. i / 8 picks the truck, child 8 is its cargo, and i % 8 + 4
        // + i / 8 skips the shown boxes. For i = 0 this gives box 4, Truck1's first hidden box.
        // For i = 9 it gives truck 1 and box 1 + 4 + 1 = 6, Truck2's second hidden box. For i = 15
        // it gives box 12, Truck2's last.
        play.itemBoxes = new GameObject[16];
        for (int i = 0; i < 16; i++)
            play.itemBoxes[i] = targets[i / 8].transform.GetChild (8).GetChild (i % 8 + 4 + i / 8).gameObject;
        var timer = manager.GetComponent<TimeCounter> ();
        timer.timeText = timeBar.transform.GetChild (0).GetComponent<Text> ();
        timer.fuelBar = timeBar.transform.GetChild (1).GetComponent<RectTransform> ();

        controls.farmCamera = farmCamera;
        controls.objectiveText = objectiveDialog.transform.GetChild (1).GetComponent<Text> ();
        controls.instruction = instruction;
        controls.pauseMenu = pauseMenu;
        controls.itemBar = itemBar;
        controls.finger = finger;
        controls.vehicleCamera = vehicleCamera;
        controls.vehicleCameraTargets = targets;
        controls.camera = buttons[0];
        controls.race = buttons[1];
        controls.brake = buttons[2];
        controls.steering = buttons[3];
        controls.orderBar = orderBar;
        // controls.cashBar is the delivered-cash label, not the top cash bar.
        controls.cashBar = deliveredCash;
        controls.raysAnimation = rays;
        controls.truckMaterials = materials;
        // The revive dialog is LifeDamage, and its label at child 0 shows the countdown.
        controls.rewardedVideoDialog = lifeDamage;
        controls.rewardedVideoTime = lifeDamage.transform.GetChild (0).GetComponent<Text> ();
        controls.carDoor = new AudioClip { name = "carDoor" };
        controls.storageDialog = storageDialog;
        // These are hidden only after all wiring, and the scripts show each in its turn.
        foreach (var hidden in new[] { farmCamera, vehicleCamera, instruction, finger, pauseMenu, storageDialog, lifeDamage,
            objectiveDialog, orderBar, deliveredCash, rays, itemBar, buttons[0], buttons[1], buttons[2], buttons[3] })
            hidden.SetActive (false);
        // Rain, the vehicle camera's only child, starts hidden and is shown once the drive begins
        // on level 0.
        vehicleCamera.transform.GetChild (0).gameObject.SetActive (false);
    }

    // The truck the vehicle camera follows, once driving.
    public GameObject Truck { get { return controls.vehicleCamera.GetComponent<VehicleCamera> ().target.gameObject; } }

    // The truck's trigger collider, which drop-offs and traffic look for.
    public Collider Pickup { get { return Truck.transform.GetChild (9).GetComponent<Collider> (); } }

    // Loads the scene, skips the intro, lets the pumpkin task start and closes its objective
    // dialog with Start, as the farmer would.
    public void StartCollecting ()
    {
        Engine.Frame ();
        controls.OnSkip ();
        Engine.Frame ();
        Engine.Frame ();
        // The farm camera's animation end is sent by hand. OnStart then closes the pumpkin dialog,
        // leaving the item bar shown at 0 / 10.
        farmCamera.SendMessage ("OnAnimationEnd");
        controls.OnStart ();
    }

    public void Tap (int pumpkins)
    {
        // Taps always start at pumpkin 0, so a later call resends to pumpkins already hidden. The
        // tests still expect the count to reach exactly the number of pumpkins tapped in all.
        for (int i = 0; i < pumpkins; i++)
            this.pumpkins[i].SendMessage ("OnMouseDown");
    }
}
