using UnityEngine;
using UnityEngine.UI;
using System.Collections;

using ConsoliDLL;

public class GameControls : MonoBehaviour {

	//Normal camera of FarmTruck
	public GameObject farmCamera;

	//FarmTruck object
	public GameObject farmTruck;

	//Reference to the two waypaths
	public GameObject[] farmTracks;

	//Reference to the objective text on start panel
	public Text objectiveText;

	//Reference to the controls intruction panel
	public GameObject instruction;

	//Reference to pause menu panel
	public GameObject pauseMenu;

	public GameObject itemBar;
	public GameObject finger;

	//VehicleCamera object being used in gameplay
	public GameObject vehicleCamera;

	//List of VehicleCamera variants being used by player as per chosen truck
	public GameObject[] vehicleCameraTargets;
	public GameObject camera;
	public GameObject race;
	public GameObject brake;
	public GameObject steering;

	//The acceleration and steering value on the vehicle, computed dynamically according to UI touch buttons
	public static float vehicleAcceleration = 0;
	public static float vehicleSteering = 0;

	//Flag to indicate pressing brake button on vehicle
	public static bool vehicleBrake = false;

	public GameObject orderBar;
	public GameObject cashBar;
	public GameObject raysAnimation;

	//Material array for different truck bodies
	public Material[] truckMaterials;

	private bool rewardedVideoLoaded = false;
	private bool rewardedVideoCompleted = false;
	public GameObject rewardedVideoDialog;
	private TimeCounter timeCounter;
	public Text rewardedVideoTime;
	public AudioClip carDoor;

	//Flag set when the user starts with no storage capacity left
	public static bool onStart = false;

	//storage capacity dialog
	public GameObject storageDialog;

	void OnEnable () {
		ConsoliAds.onRewardedVideoLoaded += OnRewardedVideoLoaded;
		ConsoliAds.onRewardedVideoCompleted += OnRewardedVideoComplete;
	}

	void OnDisable () {
		ConsoliAds.onRewardedVideoLoaded -= OnRewardedVideoLoaded;
		ConsoliAds.onRewardedVideoCompleted -= OnRewardedVideoComplete;
	}

	// Use this for initialization
	void Awake () {
		ConsoliAds.Instance.LoadRewarded (5);
	}

	void Start () {

		// The stored truck id picks the body: 1 to 3 use FarmTruck1 and 4 to 6 use FarmTruck2, and
		// id minus one indexes truckMaterials, so that array needs six entries in id order. For
		// any other id neither branch runs and farmTruck keeps its inspector value.
		if(PlayerPrefs.GetInt("Truck")>=1 && PlayerPrefs.GetInt("Truck")<=3){
			
			// GameObject.Find only returns active objects, so both trucks have to be active in the
			// scene when this runs. The unused one is then disabled.
			farmTruck = GameObject.Find ("FarmTruck1");
			GameObject.Find ("FarmTruck2").SetActive(false);
			farmTruck.transform.GetChild(0).GetComponent<MeshRenderer>().material = truckMaterials[PlayerPrefs.GetInt("Truck")-1];
			
		}else if(PlayerPrefs.GetInt("Truck")>=4 && PlayerPrefs.GetInt("Truck")<=6){
			
			farmTruck = GameObject.Find ("FarmTruck2");
			GameObject.Find ("FarmTruck1").SetActive(false);
			farmTruck.transform.GetChild(0).GetChild(4).GetComponent<MeshRenderer>().material = truckMaterials[PlayerPrefs.GetInt("Truck")-1];
			
		}
		
		iTween.PunchPosition(GameObject.Find("Skip"), iTween.Hash("y", 10, "time", 1, "delay", 1.5f, "looptype", "loop")); //All tweening references at http://itween.pixelplacement.com/index.php
			
		//Starting with a safe value
		vehicleAcceleration = 0f;
		vehicleSteering = 0f;

		//Setting maximum player life at the start of level
		PlayerLife.totalLives=3;
		
		//Hide banner ad
		ConsoliAds.Instance.HideBanner ();

        //Get last saved cash
		SetCash ();

        //Display truck image of chosen truck at the start of level
		SetTruck (PlayerPrefs.GetInt ("Truck"));

        //Get reference to time counter script
		timeCounter = GetComponent<TimeCounter> ();
	}

	// Update is called once per frame
	void Update () {

        //Updating farm truck camera animation
        if (!farmCamera.activeSelf && !vehicleCamera.activeSelf) {

			// This runs while neither camera is on, which is during the farm intro. When hoMove
			// reaches the last waypoint, the farm camera turns on and the second intro animation
			// plays.
			if (farmTruck.GetComponent<hoMove> ().currentPoint == farmTruck.GetComponent<hoMove> ().pathContainer.waypoints.Length - 1) {
				farmCamera.SetActive (true);
				farmTruck.transform.GetChild(1).GetComponent<Animation> ().Play ("FarmTruck2");

			}

		} else if (!farmTruck.transform.GetChild(1).GetComponent<Animation> ().isPlaying && farmTruck.transform.GetChild(1).gameObject.activeSelf) {
			
			// Once the intro animation has stopped, the same steps as OnSkip run, without the farm
			// camera change.
			GameObject.Find("Skip").SetActive(false);
			farmTruck.transform.GetChild(1).gameObject.SetActive(false);
			GameObject.Find ("_Manager").GetComponent<GameObjectives>().enabled = true;

		}

		//Initializing truck objectives according to current level
		if (GameObject.Find ("DT") && !vehicleCamera.activeSelf) {

			Debug.Log (CollectItem.collectedItems + "" + CollectItem.totalItems);

			if (CollectItem.collectedItems == CollectItem.totalItems) {

                //Activate instruction panel to indicate user can proceed to start level
                instruction.SetActive(true);
				iTween.PunchPosition(GameObject.Find("Start"), iTween.Hash("y", 10, "time", 1, "delay", 1.5f, "looptype", "loop")); //All tweening references at http://itween.pixelplacement.com/index.php
			} else {
				storageDialog.SetActive(true);
			}

		}

		//Loading normal level fail scene
		if ((PlayerLife.totalLives == 0) || (GameObject.Find ("TimeBar").transform.GetChild(0).GetComponent<Text>().text.Contains ("0:00"))) {	//If user has no lives left or if user has finished time completion up for level

			Debug.Log ("LevelFail");

			//Display rewarded video if it has loaded
			if(rewardedVideoLoaded){
				
				// ShowRewardedVideoDialog clears rewardedVideoLoaded, so the dialog opens once per
				// loaded video.
				ShowRewardedVideoDialog ();
			
			}else if(!rewardedVideoDialog.activeSelf){ 		//Making sure to disable rewarded video dialog when it goes off-screen
			

			PlayerPrefs.SetString ("GameOver", "LevelFail");
			// The fail scene is expected to be the next build index. The GameOver key tells it
			// which result to show.
			Application.LoadLevel (Application.loadedLevel + 1);

			}

		} 
	}

	//Function called when start button on instruction panel is selected to initiate respective level according to its id
	public void OnStart(){

        //Show storage bar if storage capacity is non-zero
        if (TruckSelection.truckStorage > 0) {

            // Both branches hide the objective panel. Only a truck with storage space gets an item
            // bar.
            objectiveText.transform.parent.gameObject.SetActive(false);

            //Display relevant item bar
            SetItemBar();

        } else {

            //Show user storage full prompt
            Debug.Log("Truck has not enough space!");

            objectiveText.transform.parent.gameObject.SetActive(false);

            //Enable next phase of levels
            onStart = true;
			
		}

        //Display finger animation of drag item in bar to respective location on truck to user only in first level
        if (PlayerPrefs.GetInt("LevelID") == 0 && !CollectItem.fingerAnimation){

			finger.SetActive(true);
			// The finger hint shows only on the first level and only until
			// CollectItem.fingerAnimation is set.
			StartCoroutine (ShowFingerAnimation(0.5f));

		}
	}
		
	//Function called to skip farm truck path animation and initialize level objectives
	public void OnSkip(){
		
		// Skipping is ignored while the life damage popup is up or the game is paused. Find
		// returns null when that popup is absent or inactive.
		if(!GameObject.Find("LifeDamage") && !pauseMenu.activeSelf){

			GameObject.Find("Skip").SetActive(false);
			farmCamera.SetActive(true);
			farmTruck.transform.GetChild(1).gameObject.SetActive(false);
			GameObject.Find ("_Manager").GetComponent<GameObjectives>().enabled = true;

		}
	}

	//Function called after providing instructions on level objectives
	public void OnContinue(){

        //Hide instruction panel
        instruction.SetActive(false);


		// The farm truck and farm camera are swapped out for the driving target under the vehicle
		// camera.
		farmCamera.SetActive(false);
		farmTruck.SetActive(false);

        //Setting the target of vehicle camera as per truck id
		if(PlayerPrefs.GetInt("Truck")>=1 && PlayerPrefs.GetInt("Truck")<=3){ 			

			// Target 0 goes with trucks 1 to 3 and target 1 with trucks 4 to 6. The body mesh sits
			// one level deeper on the second chassis, the same layout as in Start.
			vehicleCamera.GetComponent<VehicleCamera>().target = vehicleCameraTargets [0].transform;
			vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetComponent<MeshRenderer>().material = truckMaterials[PlayerPrefs.GetInt("Truck")-1];

		} else if(PlayerPrefs.GetInt("Truck")>=4 && PlayerPrefs.GetInt("Truck")<=6){ 		//Assignment of values depends on chassis selected (whose order is based on vehicle camera objects order in the inspector panel of vehicle camera object)

			vehicleCamera.GetComponent<VehicleCamera>().target = vehicleCameraTargets [1].transform;
			vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(4).GetComponent<MeshRenderer>().material = truckMaterials[PlayerPrefs.GetInt("Truck")-1];
			
		}

		vehicleCamera.GetComponent<VehicleCamera>().target.gameObject.SetActive (true);

		vehicleCamera.SetActive (true);
		camera.SetActive (true);
		race.SetActive (true);
		brake.SetActive (true);
		steering.SetActive (true);
		// This gives a door-slam wobble of 50 degrees on z, decaying over 10 seconds.
		iTween.PunchRotation(vehicleCamera.GetComponent<VehicleCamera>().target.gameObject, iTween.Hash("z", 50f, "time", 10, "delay", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
		vehicleCamera.GetComponent<AudioSource> ().PlayOneShot (carDoor);
		vehicleCamera.transform.GetChild (0).gameObject.SetActive (true);

	}

	//Function called when pausing game
	public void OnPause(){
		
		//Stops the lifedamage animation from getting affected with pause
		if (!GameObject.Find ("LifeDamage")) {

			// timeScale 0 freezes physics and scaled-time coroutines. The drive buttons are also
			// hidden, so they cannot change the static inputs while paused.
			Time.timeScale = 0;
			pauseMenu.SetActive (true);

			//Disable controls which are otherwise disabled when time scale is back to 1
			if (vehicleCamera.activeSelf) {

                race.SetActive(false);
                brake.SetActive(false);
                steering.SetActive(false);
			}
		}
	}

	//Function called when user wants to move back to game level selection menu
	public void OnHome(){

		if (PlayerPrefs.GetInt ("Ads") == 0) {
			ConsoliAds.Instance.ShowBanner(0);
			ConsoliAds.Instance.ShowInterstitial (1);
		}
		// timeScale is global and carries over into the next scene, so it is restored before
		// loading.
		Time.timeScale = 1;
		Application.LoadLevel(2);
	}

	//Function called when pressing the restart button on pause menu
	public void OnRestart(){
        
        if (PlayerPrefs.GetInt("Ads") == 0) {
			ConsoliAds.Instance.ShowInterstitial (1);
		}

		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}

	//Function called when resuming from pause (from pause menu to resume back game)
	public void OnResume(){

		Time.timeScale = 1;
		pauseMenu.SetActive(false);
		//Reactivating disabled controls from pausing
		if (vehicleCamera.activeSelf) {

			race.SetActive (true);
			brake.SetActive (true);
			steering.SetActive (true);
		}
	}

	//Variable to store current view of camera
	int viewID=1;

	//Function to toggle the pitch of vehicle camera
	public void OnCamera(){
		
		if (!GameObject.Find ("LifeDamage") && !pauseMenu.activeSelf) {

			// viewID alternates between 1 and 2: 1, 2, 1, and so on.
			if (viewID == 2) {
				viewID = 1;
			}else {
				viewID++;
				}

			StartCoroutine (SwitchCamera (0.0f));

		}
	}

	//Function called when store button is selected for user to make purchases
	public void OnStore(){
		
		Time.timeScale = 1;
		Application.LoadLevel ("Store");
	}

	public void OnGear(Image gearImage){

	}

	//Function to accelerate vehicle
	public void OnRaceDown(){

		vehicleAcceleration = 1f;
		vehicleBrake = false;
	}

	//Function called to stop acceleration when button is released
	public void OnRaceUp(){
		
		vehicleAcceleration = 0f;
		
	}

	//Function to reverse vehicle
	public void OnBrakeDown(){
		
		vehicleAcceleration = -1f;
	}

	//Function called to stop reversing
	public void OnBrakeUp(){
		
		vehicleAcceleration = 0f;
	}

	//Function to turn vehicle right
	public void OnRightDown(){
		
		vehicleSteering = 1f;
	}

	//Function called to release right steer button
	public void OnRightUp(){
		
		vehicleSteering = 0f;
	}

	//Function to turn vehicle left
	public void OnLeftDown(){
		
		vehicleSteering = -1f;
	}

	//Function called to release left steer button
	public void OnLeftUp(){
		
		vehicleSteering = 0f;
	}

    //Function to display respective objectives for current level
    private void ShowLevelObjectives(int levelID){
		
        switch (levelID){
				
            case 0:
				
					objectiveText.text ="1 - COLLECT PUMPKINS FROM FARM.\n"+
										"2 - DELIVER THEM TO CITY SHOP.";
				break;	
		}
		
	}

    //Function to display respective item bar of level
    private void SetItemBar()
    {
        //Display the associated item bar of level on start panel
        itemBar.SetActive(true);

        // Each present tag overwrites the bar text and sprite, so when several item tags exist,
        // the last one checked (Meat is last) wins.
        if (GameObject.FindWithTag("Pumpkin"))
        {
            itemBar.transform.GetChild(0).GetComponent<Text>().text = "0 / " + CollectItem.totalPumpkin;
            itemBar.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/PumpkinBar");
        }

        if (GameObject.FindWithTag("Watermelon"))
        {
            itemBar.transform.GetChild(0).GetComponent<Text>().text = "0 / " + CollectItem.totalWatermelon;
            itemBar.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/WatermelonBar");
        }

        if (GameObject.FindWithTag("Carrot"))
        {
            itemBar.transform.GetChild(0).GetComponent<Text>().text = "0 / " + CollectItem.totalCarrot;
            itemBar.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/CarrotBar");
        }

        if (GameObject.FindWithTag("Cabbage"))
        {
            itemBar.transform.GetChild(0).GetComponent<Text>().text = "0 / " + CollectItem.totalCabbage;
            itemBar.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/CabbageBar");
        }

        if (GameObject.FindWithTag("Corn"))
        {
            itemBar.transform.GetChild(0).GetComponent<Text>().text = "0 / " + CollectItem.totalCorn;
            itemBar.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/CornBar");
        }

        if (GameObject.FindWithTag("Egg"))
        {
            itemBar.transform.GetChild(0).GetComponent<Text>().text = "0 / " + CollectItem.totalEgg;
            itemBar.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/EggBar");
        }

        if (GameObject.FindWithTag("Milk"))
        {
            itemBar.transform.GetChild(0).GetComponent<Text>().text = "0 / " + CollectItem.totalMilk;
            itemBar.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/MilkBar");
        }

        if (GameObject.FindWithTag("Meat"))
        {
            itemBar.transform.GetChild(0).GetComponent<Text>().text = "0 / " + CollectItem.totalMeat;
            itemBar.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/MeatBar");
        }

    }

	//Function to display finger animation of drawing pumpkin item to truck
	private IEnumerator ShowFingerAnimation(float waitTime){
			
		yield return new WaitForSeconds(waitTime);

		// The hint swaps between Finger1 and Finger2 every half second. It stops by itself once
		// the finger is hidden or the sprite name matches neither.
		if(finger.GetComponent<Image>().sprite.name.Contains("Finger1") && finger.activeSelf){
				
			finger.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/Finger2");
			StartCoroutine (ShowFingerAnimation(0.5f));

		}else if(finger.GetComponent<Image>().sprite.name.Contains("Finger2") && finger.activeSelf){
				
			finger.GetComponent<Image>().sprite = Resources.Load<Sprite>("2D/GamePlay/Finger1");
			StartCoroutine (ShowFingerAnimation(0.5f));
		}

	}

	//Function to loop view angle between two values
	private IEnumerator SwitchCamera(float waitTime){
			
		// Each pass nudges the camera by one frame of motion and restarts itself, since
		// WaitForSeconds(0) still yields a frame. View 1 lowers toward 4 for both values. At 40
		// per second, an angle going from 60 down to 4 takes about 1.4 seconds.
		switch(viewID){
					
			case 1: 
					yield return new WaitForSeconds (waitTime);

					if(vehicleCamera.GetComponent<VehicleCamera>().Angle >=4){
					
						vehicleCamera.GetComponent<VehicleCamera>().Angle -= 40*Time.deltaTime;

					}

					if(vehicleCamera.GetComponent<VehicleCamera>().height >=4){
						
						vehicleCamera.GetComponent<VehicleCamera>().height -= 4*Time.deltaTime;
						
					}
			
					if(vehicleCamera.GetComponent<VehicleCamera>().Angle >=4 && vehicleCamera.GetComponent<VehicleCamera>().height >=4){
			
						StartCoroutine(SwitchCamera(0.0f));
			
					}
			break;
					
			case 2:
						
					yield return new WaitForSeconds (waitTime);

					// View 2 raises the angle toward 60 and the height toward 10, at the same
					// rates as view 1.
					if(vehicleCamera.GetComponent<VehicleCamera>().Angle <=60){

					vehicleCamera.GetComponent<VehicleCamera>().Angle += 40*Time.deltaTime;

					}

					if(vehicleCamera.GetComponent<VehicleCamera>().height <=10){

						vehicleCamera.GetComponent<VehicleCamera>().height += 4*Time.deltaTime;

					}

					if(vehicleCamera.GetComponent<VehicleCamera>().Angle <=60 && vehicleCamera.GetComponent<VehicleCamera>().height <=10){

						StartCoroutine(SwitchCamera(0.0f));

					}
			break;
		}

	}	

	//Function to toggle GUI Texture and Cash Bar
	public void OnOrderBar(){

		if (!GameObject.Find ("LifeDamage") && !pauseMenu.activeSelf) {

			orderBar.SetActive (false);
			// The truck held at the drop-off drives again once its order card is closed.
			GameObject.FindWithTag ("car").GetComponent<Rigidbody> ().isKinematic = false;
			cashBar.SetActive (true);
			// The order sprite's name decides which cargo boxes are hidden on the truck.
			DeliverBoxes (orderBar.GetComponent<Image>().sprite.name);

        }
	}

	//Function called for showing cash animation
	public void OnCashCollection(){

		if (!GameObject.Find ("LifeDamage") && !pauseMenu.activeSelf) {
            
            cashBar.SetActive (false);
			raysAnimation.SetActive (true);
			raysAnimation.GetComponent<Image> ().enabled = true;
			vehicleCamera.GetComponent<AudioSource> ().PlayOneShot (raysAnimation.GetComponent<AudioSource> ().clip);
			// Once every produce type loaded on the truck is delivered, the drive task ends, and
			// GameObjectives completes the level.
			if (DeliverItem.deliverItems == CollectItem.collectedItems)
				GameObject.Find ("DT").SetActive (false);

        }
	}

	//Set cash view to text
	void SetCash(){

		GameObject.Find ("CashBar").transform.GetChild (0).GetComponent<Text> ().text = PlayerPrefs.GetString ("Cash", "0");
	}

	//Function to set truck body image
	void SetTruck(int truckID){
        
		if(PlayerPrefs.GetInt("Truck")>=1 && PlayerPrefs.GetInt("Truck")<=3){
			
			farmTruck.transform.GetChild(0).GetComponent<MeshRenderer>().material = truckMaterials[truckID-1];

		}else if(PlayerPrefs.GetInt("Truck")>=4 && PlayerPrefs.GetInt("Truck")<=6){

			farmTruck.transform.GetChild(0).GetChild(4).GetComponent<MeshRenderer>().material = truckMaterials[truckID-1];
		}
	}

	//Function to show or hide animation of boxes
	void DeliverBoxes(string order){
        
		// Cargo child indices on the second chassis are one higher than on the first, for every
		// item. A name holding several item words hides each of them.
		if(order.Contains("Pumpkin")){
			
			if(PlayerPrefs.GetInt("Truck")>=1 && PlayerPrefs.GetInt("Truck")<=3){

            vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(4).gameObject.SetActive(false);

		}else if(PlayerPrefs.GetInt("Truck")>=4 && PlayerPrefs.GetInt("Truck")<=6){

				vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(5).gameObject.SetActive(false);
		}
	}
	
		if(order.Contains("Watermelon")){
			
			if(PlayerPrefs.GetInt("Truck")>=1 && PlayerPrefs.GetInt("Truck")<=3){

            vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(5).gameObject.SetActive(false);

		}else if(PlayerPrefs.GetInt("Truck")>=4 && PlayerPrefs.GetInt("Truck")<=6){

				vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(6).gameObject.SetActive(false);
		}
			
	}

		if(order.Contains("Carrot")){
			
			if(PlayerPrefs.GetInt("Truck")>=1 && PlayerPrefs.GetInt("Truck")<=3){

            vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(6).gameObject.SetActive(false);

		}else if(PlayerPrefs.GetInt("Truck")>=4 && PlayerPrefs.GetInt("Truck")<=6){

				vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(7).gameObject.SetActive(false);
		}
			
	}

		if(order.Contains("Cabbage")){
			
			if(PlayerPrefs.GetInt("Truck")>=1 && PlayerPrefs.GetInt("Truck")<=3){

            vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(7).gameObject.SetActive(false);

		}else if(PlayerPrefs.GetInt("Truck")>=4 && PlayerPrefs.GetInt("Truck")<=6){

				vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(8).gameObject.SetActive(false);
		}
			
	}

		if(order.Contains("Corn")){
			
			if(PlayerPrefs.GetInt("Truck")>=1 && PlayerPrefs.GetInt("Truck")<=3){

            vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(8).gameObject.SetActive(false);;

		}else if(PlayerPrefs.GetInt("Truck")>=4 && PlayerPrefs.GetInt("Truck")<=6){

				vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(9).gameObject.SetActive(false);
		}
		}

		if(order.Contains("Egg")){
			
			if(PlayerPrefs.GetInt("Truck")>=1 && PlayerPrefs.GetInt("Truck")<=3){

            vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(9).gameObject.SetActive(false);

		}else if(PlayerPrefs.GetInt("Truck")>=4 && PlayerPrefs.GetInt("Truck")<=6){

				vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(10).gameObject.SetActive(false);
		}
		}

		if(order.Contains("Milk")){
			
			if(PlayerPrefs.GetInt("Truck")>=1 && PlayerPrefs.GetInt("Truck")<=3){

            vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(10).gameObject.SetActive(false);;

		}else if(PlayerPrefs.GetInt("Truck")>=4 && PlayerPrefs.GetInt("Truck")<=6){

				vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(11).gameObject.SetActive(false);
		}
		}

		if(order.Contains("Meat")){
			
			if(PlayerPrefs.GetInt("Truck")>=1 && PlayerPrefs.GetInt("Truck")<=3){

            vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(11).gameObject.SetActive(false);

		}else if(PlayerPrefs.GetInt("Truck")>=4 && PlayerPrefs.GetInt("Truck")<=6){

				vehicleCamera.GetComponent<VehicleCamera>().target.GetChild(8).GetChild(12).gameObject.SetActive(false);
		}
		}
	}


	/// <summary>
	/// This needs ConsoliAds to have a rewarded video at slot 5 ready.
	/// </summary>
	public void OnLifeDamageResume(){
	

		//Show rewarded video
		ConsoliAds.Instance.ShowRewardedVideo (5);

	}

	public void OnLifeDamageRestart(){

		Time.timeScale=1;
		Application.LoadLevel(Application.loadedLevel);

	}

	public void ShowRewardedVideoDialog(){
	
		// The flag is cleared so the Update fail check opens this dialog only once per loaded
		// video. Each dialog counts from 5 and fails at its end, even after an earlier revive.
		rewardedVideoLoaded = false;
		rewardedVideoCompleted = false;
		rewardedVideoTime.text = "5";
		rewardedVideoDialog.SetActive (true);
		StartCoroutine (RewardedVideoTimer (1));

	}	

	public void OnRewardedVideoLoaded(){
	
		rewardedVideoLoaded = true;
	}
	

	public void OnRewardedVideoComplete(){

	
		//if user lost with no lives ,restore his life
		if (PlayerLife.totalLives == 0) {

			// Lives are refilled to the truck's damage allowance, not to the 3 set in Start.
			PlayerLife.totalLives = TruckSelection.truckDamage;
			GameObject.Find ("LifeBar").transform.GetChild (1).GetComponent<Text> ().text = "X" + PlayerLife.totalLives;

		} 

		//if user lost with time run out ,reset timer
		if(GameObject.Find ("TimeBar").transform.GetChild(0).GetComponent<Text>().text.Contains ("0:00")){

			timeCounter.SetLevelTime();
			// The time bar fill is reset to full scale to match the restarted timer.
			GameObject.Find("TimeBar").transform.GetChild(1).GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
		} 
		//Resuming game
		Time.timeScale=1;

		//Restoring original state of dialog
		rewardedVideoTime.text = "5";
		rewardedVideoDialog.SetActive (false);

		//Setting flag to later on not get into if checking level failings
		//(the countdown runs on to -1 behind the closed dialog; the next dialog clears the flag)
		rewardedVideoCompleted = true;


	}

	public void OnRewardedVideoFailure(){


	}

	public void OnRewardedVideoFailedToShow(){


	}


	private IEnumerator RewardedVideoTimer(float waitTime){
	
		// The count runs while the value is at least zero, so from 5 it ticks 5, 4, 3, 2, 1, 0,
		// -1. That is six one-second waits before the fail scene loads. int.Parse throws if the
		// text is not a number.
		if (int.Parse(rewardedVideoTime.text)>= 0) {
			
			yield return new WaitForSeconds (waitTime);
			rewardedVideoTime.text = (int.Parse(rewardedVideoTime.text) - 1).ToString();
			StartCoroutine (RewardedVideoTimer(1));

		} else if (!rewardedVideoCompleted){

			//rewarded video on a close or failed call never got there
			rewardedVideoDialog.SetActive (false);
			PlayerPrefs.SetString ("GameOver", "LevelFail");
			Application.LoadLevel (Application.loadedLevel + 1);

		}
	}

	//Method to continue to driving when storage dialog is closed
	public void OnOk(){

		storageDialog.SetActive (false);
		// Closing the storage dialog starts driving the same way the instruction panel's continue
		// button does.
		OnContinue ();

	}

  
}
