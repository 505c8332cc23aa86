/*
 * Runs one hole of a top-down golf-style game in which the player drags to aim, releases to launch
 * a rigidbody, and tries to reach a goal within a stroke limit while a patrolling boss can hit
 * them for a penalty. Start caches scene objects by name, restores any saved position and stroke
 * from PlayerPrefs, and sets up the HUD. FixedUpdate then drives updatePlayer and updateBoss.
 * Public entry points that are not called from within this class, such as setPlayerOverGoal,
 * setPlayerHitBoss, setPlayerFinishedVictoryDance, setBossFinshedFireDance, setPar and gameOver,
 * chain into the showPopup and addStroke coroutines, which finally ask the Global object to load
 * the next level. Shared flags such as playerReachedGoal, playerHitBoss, wasFired, canCancel and
 * scoreLimit decide which branch of updatePlayer runs, and positionPlayer clears most of them for
 * a retry.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using System.Globalization;

[System.Serializable]
public class SectionGameplay : MonoBehaviour {
	/// <summary>
	/// Scene object named Global. When it is absent, the class writes HUD values itself and replays
	/// the hole instead of loading the next one.
	/// </summary>
	GameObject global;
	Global globalScript;
	GameObject section;
	GameObject player;
	GameObject arrow;
	GameObject goal;
	GameObject collision;
	Camera gameplayCamera;
	GameObject hud;
	GameObject hudBlackTransparentOverlay;
	GameObject hudCurrentLevelStats;
	GameObject hudClubButtons;
	GameObject hudScorecard;
	GameObject btnPlayPause;
	GameObject btnSpecialLock;
	GameObject buttonBlocker;
	GameObject tpsPapers;
	GameObject boss;
	
	/// <summary>
	/// Waypoint objects the boss patrols back and forth along. setBossPoints leaves zero, two or
	/// three entries here.
	/// </summary>
	Array bossPoints = new Array();
	GameObject bossPointNext;
	/// <summary>
	/// Index into bossPoints of the waypoint the boss is heading for. bossDir is +1 or -1 and flips
	/// at either end.
	/// </summary>
	int bossPointNextIndex = 0;
	int bossDir = 1;
	
	/// <summary>
	/// Launch strength computed while aiming. Zero means no shot is armed, so releasing does
	/// nothing.
	/// </summary>
	float power = 0;
	/// <summary>
	/// Drag direction vector, with screen x in x and screen y in z. It is multiplied by power on
	/// release to give the launch velocity.
	/// </summary>
	Vector3 force = new Vector3(0, 0, 0);
	
	bool playerOverGoal = false;
	bool playerReachedGoal = false;
	bool playerFinishedVictoryDance = false;
	bool playerHitBoss = false;
	bool bossFinshedFireDance = false;
	/// <summary>
	/// Only setTouchingOverGame sets this to true. A drag is ignored until then, and the flag is
	/// cleared when the touch ends or the player moves.
	/// </summary>
	bool touchingOverGame = false;
	/// <summary>
	/// Per-club reduction applied to power in updatePlayer: 0 for Driver and Special, 1.5 for Iron,
	/// 3 for Putter.
	/// </summary>
	float playerWieghtOffset = 0;
	/// <summary>
	/// An empty value marks the first switchPlayer call, which loads the saved club and plays no
	/// commentary.
	/// </summary>
	string playerType = "";
	
	GameObject playerStartPoint;
	GameObject audioPlayerPushOff;
	GameObject audioBossFiring1;
	GameObject audioBossFiring2;
	GameObject audioBossFiring3;
	GameObject audioBossFiring4;
	GameObject audioBossFiring5;
	GameObject audioBossFiring6;
	GameObject audioFiredMale;
	GameObject audioFiredFemale;
	GameObject audioWinBoss;
	GameObject audioWinMale;
	GameObject audioWinFemale;
	GameObject audioPlayerHit;
	
	bool started = false;
	/// <summary>
	/// Counts consecutive steps with zero horizontal velocity, capped at 2.
	/// </summary>
	int stillCount = 0;
	/// <summary>
	/// wasMoving is set on launch and cleared once the stroke is counted. wasFired is set by
	/// resetAfterFiring so the boss cannot fire again and the stroke is not counted twice until the
	/// next launch.
	/// </summary>
	bool wasMoving = false;
	bool wasFired = false;
	
	/// <summary>
	/// Current shot number. It starts at 1 and is restored from saveState when resuming.
	/// </summary>
	int stroke = 1;
	/// <summary>
	/// Defaults to 3 until setPar replaces it. Twice this value is the stroke limit.
	/// </summary>
	int par = 3;
	/// <summary>
	/// Uses of the Special club, persisted under "specials". An ace earns one, and one is spent
	/// after each Special shot comes to rest.
	/// </summary>
	int specials = 0;
	
	/// <summary>
	/// Starts true, so the pauseGame call in Start toggles it to false and runs the unpause branch.
	/// </summary>
	bool paused = true;
	/// <summary>
	/// Sources paused by pauseGame or gameOver. They are replayed and the list is emptied on
	/// unpause.
	/// </summary>
	Array pausedAudioClips = new Array();
	
	bool fadedUI = false;
	
	/// <summary>
	/// -1 means no anchor has been recorded. With absolute control, the first touch position of a
	/// drag is stored here.
	/// </summary>
	float touchStartX = -1;
	float touchStartY = -1;
	
	/// <summary>
	/// "relative" measures the drag from the player's screen position; "absolute" measures it from
	/// where the touch began.
	/// </summary>
	string controlType = "relative";
	/// <summary>
	/// Read from PlayerPrefs and treated as a percentage by volumePercent.
	/// </summary>
	float volumeSFX = 0;
	
	public GUISkin guiSkin;
	string inputName = "";
	/// <summary>
	/// While true, OnGUI shows the three-character name entry.
	/// </summary>
	bool showingHighScore = false;
	string scoreString = "";
	
	/// <summary>
	/// Set once the next level has been requested, so updatePlayer stops resetting the player's
	/// animation and club buttons.
	/// </summary>
	bool loadingNextLevel = false;
	
	/// <summary>
	/// True while the current drag is short enough (power below 0.045) that releasing it cancels
	/// the shot instead of launching.
	/// </summary>
	bool canCancel = false;
	
	GameObject btnCancel;
	
	GameObject popup;
	
	bool showPapers = false;
	
	/// <summary>
	/// Set when the stroke-limit popup shows. It stops the boss and blocks further boss hits.
	/// </summary>
	bool scoreLimit = false;
	
	/// <summary>
	/// Holds x, y, z and stroke, stored as a comma-separated string under "saveState".
	/// </summary>
	Array saveState = new Array();
	
	/// <summary>
	/// Commentary preference. 0 silences commentary, claps and groans and shortens several waits.
	/// Start replaces this default only when Global exists.
	/// </summary>
	int commentary = 2;
	/// <summary>
	/// Clip names already played on this level, so each plays at most once, except the bossFire
	/// clips.
	/// </summary>
	Array usedCommentary = new Array();
	GameObject currentCommentary;

	GameObject audioChooseBoss;
	GameObject audioChooseDriver;
	GameObject audioChooseIron;
	GameObject audioChoosePutter;
	GameObject audioFinishBad;
	GameObject audioFinishGood;
	GameObject audioHole1;
	GameObject audioHole4;
	GameObject audioHole7;
	GameObject audioHole10;
	GameObject audioHole13;
	GameObject audioHole16;
	GameObject audioScoreAce;
	GameObject audioScoreBirdie;
	GameObject audioScoreBogey;
	GameObject audioScoreDoubleBogey;
	GameObject audioScoreEagle;
	GameObject audioScorePar;
	GameObject audioScoreStrokeLimit;
	GameObject audioUseBoss;
	GameObject audioUseDriver;
	GameObject audioUseIron;
	GameObject audioUsePutter;
	GameObject audioBossFire1;
	GameObject audioBossFire2;
	GameObject audioBossFire3;
	GameObject audioBossFire4;
	
	GameObject audioClap;
	GameObject audioGroan;
	
	/// <summary>
	/// Which of the six firing sounds was played (1 to 6). setBossFinshedFireDance uses it to time
	/// the player's reaction.
	/// </summary>
	int bossFiringAudio = 0;
	
	/// <summary>
	/// Frame of the last pause toggle. 0 means pauseGame has never toggled.
	/// </summary>
	int prevPauseFrameCount = 0;
	
	float screenOffset;
	
	iPhoneKeyboard keyboard;

	public virtual void Start () {
		screenOffset = (float)Screen.height/320; // gets ratio of a 320x480 layout
		
		// Must run before updatePlayer, which converts the player's position to screen space
		// through gameplayCamera.
		setCameras();
		
		global = GameObject.Find("Global");
		section = GameObject.Find("SectionGameplay");
		player = GameObject.Find("Player");
		arrow = GameObject.Find("Arrow");
		goal = GameObject.Find("Goal");
		collision = GameObject.Find("Collision");
		hud = GameObject.Find("HUD");
		hudBlackTransparentOverlay = GameObject.Find("BlackTransparentOverlay");
		hudCurrentLevelStats = GameObject.Find("CurrentLevelStats");
		hudClubButtons = GameObject.Find("ClubButtons");
		hudScorecard = GameObject.Find("Scorecard");
		btnPlayPause = GameObject.Find("BtnPlayPause");
		btnSpecialLock = GameObject.Find("BtnSpecialLock");
		
		buttonBlocker = GameObject.Find("ButtonBlocker");
		btnCancel = GameObject.Find("BtnCancel");
		
		playerStartPoint = GameObject.Find("PlayerStartPoint");
		audioPlayerPushOff = GameObject.Find("AudioPlayerPushOff");
		audioBossFiring1 = GameObject.Find("AudioBossFiring1");
		audioBossFiring2 = GameObject.Find("AudioBossFiring2");
		audioBossFiring3 = GameObject.Find("AudioBossFiring3");
		audioBossFiring4 = GameObject.Find("AudioBossFiring4");
		audioBossFiring5 = GameObject.Find("AudioBossFiring5");
		audioBossFiring6 = GameObject.Find("AudioBossFiring6");
		audioFiredMale = GameObject.Find("AudioFiredMale");
		audioFiredFemale = GameObject.Find("AudioFiredFemale");
		audioWinBoss = GameObject.Find("AudioWinBoss");
		audioWinMale = GameObject.Find("AudioWinMale");
		audioWinFemale = GameObject.Find("AudioWinFemale");
		audioPlayerHit = GameObject.Find("AudioPlayerHitWall");
		audioBossFire1 = GameObject.Find("AudioBossFire1");
		audioBossFire2 = GameObject.Find("AudioBossFire2");
		audioBossFire3 = GameObject.Find("AudioBossFire3");
		audioBossFire4 = GameObject.Find("AudioBossFire4");
		audioChooseBoss = GameObject.Find("AudioChooseBoss");
		audioChooseDriver = GameObject.Find("AudioChooseDriver");
		audioChooseIron = GameObject.Find("AudioChooseIron");
		audioChoosePutter = GameObject.Find("AudioChoosePutter");
		audioFinishBad = GameObject.Find("AudioFinishBad");
		audioFinishGood = GameObject.Find("AudioFinishGood");
		audioHole1 = GameObject.Find("AudioHole1");
		audioHole4 = GameObject.Find("AudioHole4");
		audioHole7 = GameObject.Find("AudioHole7");
		audioHole10 = GameObject.Find("AudioHole10");
		audioHole13 = GameObject.Find("AudioHole13");
		audioHole16 = GameObject.Find("AudioHole16");
		audioScoreAce = GameObject.Find("AudioScoreAce");
		audioScoreBirdie = GameObject.Find("AudioScoreBirdie");
		audioScoreBogey = GameObject.Find("AudioScoreBogey");
		audioScoreDoubleBogey = GameObject.Find("AudioScoreDoubleBogey");
		audioScoreEagle = GameObject.Find("AudioScoreEagle");
		audioScorePar = GameObject.Find("AudioScorePar");
		audioScoreStrokeLimit = GameObject.Find("AudioScoreStrokeLimit");
		audioUseBoss = GameObject.Find("AudioUseBoss");
		audioUseDriver = GameObject.Find("AudioUseDriver");
		audioUseIron = GameObject.Find("AudioUseIron");
		audioUsePutter = GameObject.Find("AudioUsePutter");
		
		audioClap = GameObject.Find("AudioClap");
		audioGroan = GameObject.Find("AudioGroan");
		
		tpsPapers = GameObject.Find("TPS Hoorah");
		
		boss = GameObject.Find("Boss");
		// Only holes with a Boss object get waypoints. setBossPoints also places the boss on
		// BossPoint0.
		if(boss) setBossPoints();
		
		// Needs the player, start point, arrow and club buttons found above, so it must follow the
		// Find calls.
		positionPlayer();
		
		// Resumes a hole in progress. addStroke saves it as x,y,z,stroke, so "1.5,0.2,-3,2" puts
		// the player at that point on stroke 2. An empty string leaves the player at the start
		// point.
		string ss = PlayerPrefs.GetString("saveState");
		if(ss.Length != 0) {
			saveState = new Array(ss.Split(","[0]));
			float x = UnityBuiltins.parseFloat(saveState[0].ToString());
			Vector3 tempVector = player.transform.position;
			tempVector.x = x;
			player.transform.position = tempVector;
			x = UnityBuiltins.parseFloat(saveState[1].ToString());
			tempVector = player.transform.position;
			tempVector.y = x;
			player.transform.position = tempVector;
			x = UnityBuiltins.parseFloat(saveState[2].ToString());
			tempVector = player.transform.position;
			tempVector.z = x;
			player.transform.position = tempVector;
			stroke = UnityBuiltins.parseInt(saveState[3].ToString());
		}
		
		if(global) {
			global.SendMessage("setStroke",stroke.ToString(),SendMessageOptions.DontRequireReceiver);
			
			globalScript = global.GetComponent(typeof(Global)) as Global;
			
			commentary = PlayerPrefs.GetInt("commentary");
			// The hole intro commentary plays only on a fresh hole, not when a save resumes at a
			// later stroke.
			if(stroke==1) {
				switch(globalScript.hole) {
					case 1: playCommentary("hole1",true); break;
					case 4: playCommentary("hole4",true); break;
					case 7: playCommentary("hole7",true); break;
					case 10: playCommentary("hole10",true); break;
					case 13: playCommentary("hole13",true); break;
					case 16: playCommentary("hole16",true); break;
				}
			}
		}
		else {
			// Without Global, the HUD is filled directly with fixed hole and best values.
			setHudValue(hudCurrentLevelStats,"TxtHudStroke",stroke.ToString());
			setHudValue(hudCurrentLevelStats,"TxtHudHole","5");
			setHudValue(hudCurrentLevelStats,"TxtHudPar",par.ToString());
			setHudValue(hudCurrentLevelStats,"TxtHudBest","1");
		}

		// Multiplies every source's current volume, so each call scales them again.
		setAudioVolume();
		
		controlType = PlayerPrefs.GetString("controlType");
		if(string.IsNullOrEmpty(controlType)) controlType = "relative";
		
		// Because paused starts true and prevPauseFrameCount is 0, this call passes the debounce
		// and unpauses: time scale 1, overlay and scorecard hidden.
		pauseGame();
		
		hidePopups();
		
		specials = PlayerPrefs.GetInt("specials");
		// The lock object covers the Special button while no specials remain.
		if(specials>0) btnSpecialLock.active = false;
		else btnSpecialLock.active = true;
		
		// Hidden until a drag enters the cancel zone in updatePlayer.
		btnCancel.active = false;
	}
	
	public virtual void OnGUI()
	{
		// Draws nothing unless gameOver has started name entry.
		if(showingHighScore)
		{
			
			GUI.skin = guiSkin;
			
			// On mobile, the on-screen keyboard is opened once, and its text is clipped to three
			// characters each frame. Closing the keyboard submits the name.
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			
				if(keyboard==null) keyboard = iPhoneKeyboard.Open(inputName, iPhoneKeyboardType.Default, false, false, false, false, "");
				
				inputName = keyboard.text;
	
				string @out = inputName;
				
				if(@out.Length>3) @out = inputName.Substring(0,3);
				
				keyboard.text = @out;
				
				inputName = keyboard.text;		 
				
				GUI.Label(new Rect(132*screenOffset,85*screenOffset,200,30),@out);
				
				if(!keyboard.active) finishEnterName();
			}
			else {
				
				// On desktop, the text field limits input to three characters and is refocused
				// every frame. Return submits the name.
				GUI.SetNextControlName("playerName");
				inputName = GUI.TextField(new Rect(132*screenOffset,85*screenOffset,200,30),inputName,3);
				GUI.FocusControl("playerName");
				
				if(Input.GetKeyDown(KeyCode.Return)) { 
					finishEnterName();
				}
			}
		}
	}
	
	/// <summary>
	/// Pads or clips the name to exactly three characters, so "AB" becomes "AB ", and sends "AB
	/// ,&lt;score&gt;" to Global's setHighScore. It then removes the EnterName prompt and ends name
	/// entry.
	/// </summary>
	void finishEnterName() {
		string @out = inputName;
		if(@out.Length>3) @out = inputName.Substring(0,3);
		while(@out.Length<3) @out+= " ";
		
		string highScore = @out + "," + scoreString;
		
		if(global) global.SendMessage("setHighScore",highScore,SendMessageOptions.DontRequireReceiver);
		
		GameObject enterName = GameObject.Find("EnterName");
		if(enterName) Destroy(enterName);
		
		showingHighScore = false;
	}
	
	
	public virtual void FixedUpdate () {
		if(Application.isLoadingLevel) return;
		// Neither the player nor the boss updates during a level load or in the first second after
		// one.
		if(!(Time.timeSinceLevelLoad >= 1)) return;
		
		updatePlayer();
		updateBoss();
	}	
	
	
	/// <summary>
	/// Called every physics step. It reads one touch or the mouse, decides whether the player is
	/// moving, then takes one of three paths. While moving, it damps small velocities. When the
	/// input is released while still, it cancels the shot, launches it, holes out or counts a
	/// finished stroke. While touching and still, it updates the aim, arrow and power.
	/// </summary>
	public virtual void updatePlayer () {
		
		// find position of the touch - works with iphone and osx
		bool touched = Input.touchCount == 1;
		float xPos = -1;
		float yPos = -1;
		
		if(touched) {
			xPos = Input.touches[0].position.x;
			yPos = Input.touches[0].position.y;
		}
		// With no touches, the left mouse button stands in for a touch, so the same code runs on
		// desktop.
		if(Input.touchCount==0) {
			touched = Input.GetMouseButton(0);
			xPos = -1;
			yPos = -1;
			if(touched) {
				xPos = Input.mousePosition.x;
				yPos = Input.mousePosition.y;
			}
		}
		
		if(!touched) touchingOverGame = false;
		
		// Positions outside the screen are treated as no touch.
		if(xPos < 0 || xPos > Screen.width || yPos < 0 || yPos > Screen.height) touched = false;
		
		// IS MOVING CHECKING
		bool isMoving = false;

		// Any nonzero velocity counts as moving. Once horizontal velocity has been zero for two
		// steps, the third such step clears isMoving even if the player still moves vertically.
		if(player.rigidbody.velocity.x!=0 || player.rigidbody.velocity.y!=0 || player.rigidbody.velocity.z!=0) isMoving = true;
		
		if(player.rigidbody.velocity.x==0 && player.rigidbody.velocity.z==0) {
			if(stillCount<2) stillCount++;
			else isMoving = false;
		}
		else {
			stillCount = 0;
		}
		
		// Motion cancels any drag in progress, so a new drag needs setTouchingOverGame again.
		if(isMoving) touchingOverGame = false;
		if(!touchingOverGame) touched = false;
		
		// After reaching the goal or being hit by the boss, input and stroke counting stop until
		// positionPlayer clears these flags.
		if(playerReachedGoal) return;
		
		if(playerHitBoss) return;
		
		if(isMoving) {
			// use the absolute velocities to find if the player has stopped moving
			float movingMinimum = 0.2f; // minimum to be considered stopped
			
			// Horizontal velocity is snapped to zero only when both axes are below the threshold,
			// so the stillCount check sees a stop on the following steps.
			if(Mathf.Abs(player.rigidbody.velocity.x) < movingMinimum) if(Mathf.Abs(player.rigidbody.velocity.z) < movingMinimum) {
				Vector3 velocity = player.rigidbody.velocity;
				velocity.x = 0;
				velocity.z = 0;
				player.rigidbody.velocity = velocity;
			}
		}
		else if(!touched) {
			// Releasing inside the cancel zone discards the shot, restores the player and arrow
			// opacity, and re-enables the UI without counting a stroke.
			if(canCancel) {
				fadePlayer(false);
				if(arrow.active) {
					Color arrowColor = getSprite(arrow).renderer.material.color;
					arrowColor.a = 1;
					getSprite(arrow).renderer.material.color = arrowColor;
				}
				arrow.SetActiveRecursively(false);
				force = new Vector3(0,0,0);
				power = 0;
				if(fadedUI) fadeUI(false);
				touchStartX = -1;
				touchStartY = -1;
				setSpriteAnimations(player,"idle");
				disableClubButtons(false);
				btnCancel.active = false;
				canCancel = false;
			}
			else if(power!=0) {
				fadePlayer(false);
				if(arrow.active) {
					Color arrowColor = getSprite(arrow).renderer.material.color;
					arrowColor.a = 1;
					getSprite(arrow).renderer.material.color = arrowColor;
				}
				player.rigidbody.velocity = force * power;
				audioPlayerPushOff.audio.Play();
				setSpriteAnimations(player,"pushOff");
				arrow.SetActiveRecursively(false);
				force = new Vector3(0,0,0);
				power = 0;
				started = true;
				wasMoving = true;
				wasFired = false;
				if(fadedUI) fadeUI(false);
				touchStartX = -1;
				touchStartY = -1;
				switch(playerType) {
					case "Driver": playCommentary("useDriver",true); break;
					case "Iron": playCommentary("useIron",true); break;
					case "Putter": playCommentary("usePutter",true); break;
					case "Special": playCommentary("useBoss",true); break;
				}
			}
			else if(playerOverGoal && !playerHitBoss) setPlayerReachedGoal(); // nothing has moved!
			else if(wasMoving && !wasFired && started) {
				// Started as a coroutine because the stroke-limit branch of addStroke waits before
				// loading the next level.
				StartCoroutine(addStroke());
				wasMoving = false;
				if(playerType=="Special") {
					switchPlayer("Iron");
					specials --;
					if(specials<0) specials = 0;
					PlayerPrefs.SetInt("specials",specials);
					if(specials>0) btnSpecialLock.active = false;
					else btnSpecialLock.active = true;
				}
				// While the next level loads, the player keeps its current animation and the club
				// buttons stay disabled.
				if(!loadingNextLevel) {
					setSpriteAnimations(player,"idle");
					disableClubButtons(false);
				}
			}
		}
		else {
			if(touchingOverGame) {
				Vector3 screenPos = gameplayCamera.WorldToScreenPoint(player.transform.position);
				float screenPosX = 0;
				
				float screenPosY = 0;
				
				if(controlType=="relative") {
				// old control (relative)
					screenPosX = screenPos.x;
					screenPosY = screenPos.y;
				}
				else if(controlType=="absolute") {
				// new control
					if(touchStartX==-1) {
						touchStartX = xPos;
						touchStartY = yPos;
					}
					screenPosX = touchStartX;
					screenPosY = touchStartY;
				}

				// Drag vector from the anchor to the finger, in pixels.
				float distDeltaX = xPos-screenPosX;
				float distDeltaY = yPos-screenPosY;
				float minDistance = 10;
				float maxDistance = 25;
				
				float pushDistance = getDistanceVector2(new Vector2(xPos,yPos),new Vector2(screenPosX,screenPosY));
				// Converts pixels to 320-high layout units, so 100 pixels on a 640-high screen
				// counts as 50.
				pushDistance = pushDistance/screenOffset;
				
				// Drags under 10 units change nothing and keep the previous aim.
				if(pushDistance<minDistance) return;
				
				// Drags between 10 and 25 units are raised to 25, so the weakest armed shot starts
				// at power 0.025.
				if(pushDistance<maxDistance) pushDistance = maxDistance;
				
				// Angle in degrees with screen y negated. It is used for the sprite and arrow yaw.
				float angl = Mathf.Atan2(-distDeltaY,distDeltaX)/Mathf.PI*180;

				// Power is distance divided by 1000, so a drag of 60 units gives 0.06.
				power = (pushDistance/100)/10;
				
				float arrowSize = power*8.5f;
				// Caps the arrow at size 1.2. A drag of 200 units gives power 0.2 and size 1.7,
				// which becomes size 1.2, power 0.12 and distance 120. Sizes below 0.5 are raised
				// for display only and leave power unchanged.
				if (arrowSize > 1.2f) {
					arrowSize = 1.2f;
					power = arrowSize/10;
					pushDistance = power*10*100;
				}
				else if(arrowSize < 0.5f) arrowSize = 0.5f;
				
				arrow.SetActiveRecursively(true);
					
				// Drags under 45 units enter the cancel zone. The cancel button moves to the
				// arrow's x and z, the player is half-faded, the arrow becomes invisible, and
				// leaving the zone undoes all of this.
				if(power < 0.045f) {
					if(!canCancel) {
					
						btnCancel.active = true;
					
						Vector3 newPos = btnCancel.transform.position;
						newPos.x = arrow.transform.position.x;
						btnCancel.transform.position = newPos;
						newPos = btnCancel.transform.position;
						newPos.z = arrow.transform.position.z;
						btnCancel.transform.position = newPos;

						fadePlayer(true);
						Color arrowColor = getSprite(arrow).renderer.material.color;
						arrowColor.a = 0;
						getSprite(arrow).renderer.material.color = arrowColor;
						canCancel = true;
					}
				}
				else if(canCancel) {
					btnCancel.active = false;
					fadePlayer(false);
					Color arrowColor = getSprite(arrow).renderer.material.color;
					arrowColor.a = 1;
					getSprite(arrow).renderer.material.color = arrowColor;
					canCancel = false;
				}

				// Maps arrow size 0.5 to 1.2 onto 0 to 84. The invariant culture keeps a period as
				// the decimal separator.
				float arrowPower = (arrowSize*100-50)*1.2f;
				getSprite(arrow).SendMessage("setAnimation",arrowPower.ToString(CultureInfo.InvariantCulture),SendMessageOptions.DontRequireReceiver);
				
				Vector3 spriteAngles = getSprite(player).eulerAngles;
				spriteAngles.y = angl;
				getSprite(player).eulerAngles = spriteAngles;
				
				Vector3 arrowAngles = arrow.transform.eulerAngles;
				arrowAngles.y = angl;
				arrow.transform.eulerAngles = arrowAngles;
				Vector3 arrowScale = arrow.transform.localScale;
				arrowScale.x = arrowSize;
				arrowScale.z = arrowSize;
				arrow.transform.localScale = arrowScale;
				
				// Point at the capped distance along the drag direction. Negating angl undoes the
				// negated y, so a 200-unit drag to the right gives a force of (120, 0, 0).
				Array circumferencePoints = getCircumferencePoints(pushDistance,screenPosX,screenPosY,-angl);
				float tempX = UnityBuiltins.parseFloat(System.Convert.ToString(circumferencePoints[0],CultureInfo.InvariantCulture));
				float tempY = UnityBuiltins.parseFloat(System.Convert.ToString(circumferencePoints[1],CultureInfo.InvariantCulture));
				
				distDeltaX = tempX-screenPosX;
				distDeltaY = tempY-screenPosY;
				
				// Weight scales power by 1 minus 0.35 times the offset. For Iron that is 0.475, so
				// 0.1 becomes 0.0475. For Putter it is -0.05, so power goes negative and the floor
				// below always applies, leaving every putt at 0.025.
				power = power - (playerWieghtOffset * 0.35f * power);
				
				if(power < 0.025f) power=0.025f; // minimum power of 0.025
				
				force = new Vector3(distDeltaX,0,distDeltaY);

				// Re-sent every step while aiming. The club buttons stay disabled until release.
				setSpriteAnimations(player,"aiming");
				disableClubButtons(true);
				
				if(!fadedUI) fadeUI(true);
				
			}
		}
	
	}
	
	
	public virtual void updateGoal () {
	}
	
	
	/// <summary>
	/// Moves the boss at a constant speed toward the next waypoint, snaps it there on arrival, and
	/// patrols back and forth. It stops while the player is hit or the stroke limit is reached.
	/// </summary>
	public virtual void updateBoss () {
		if(boss) {
			if(!playerHitBoss && !scoreLimit) {

				// Fewer than two waypoints leaves the list empty, so the boss stays on BossPoint0.
				if(bossPoints.length==0) return;
				
				float bossSpeed = 1.25f;
				float bossPointNearMinimum = 0.1f; // minimum to be considered at a boss point
				
				// move towards the bosss point
				float distX = bossPointNext.transform.position.x-boss.transform.position.x;
				float distZ = bossPointNext.transform.position.z-boss.transform.position.z;
				
				float distance = getDistanceVector2(new Vector2(bossPointNext.transform.position.x,
					bossPointNext.transform.position.z),new Vector2(boss.transform.position.x,boss.transform.position.z));
				
				// Faces the boss toward its target every step, using the same negated-z convention
				// as the player's aim.
				float angl = Mathf.Atan2( -distZ,distX)/Mathf.PI*180;
				
				Vector3 bossAngles = boss.transform.eulerAngles;
				bossAngles.y = angl;
				boss.transform.eulerAngles = bossAngles;
				
				if(distance > bossPointNearMinimum) {
					// Velocity is set only when the boss has no horizontal velocity, such as on
					// leaving a waypoint. It then glides until within 0.1 of the target.
					if(boss.rigidbody.velocity.x==0) if(boss.rigidbody.velocity.z==0) {
						
						float r = bossSpeed;
						float theta = Mathf.Atan2(distZ,distX);
						float x = Mathf.Cos(theta) * r;
						float z = Mathf.Sin(theta) * r;
						
						boss.rigidbody.velocity = new Vector3(x,0,z);
					}
				}
				else {
					boss.rigidbody.velocity = new Vector3(0,0,0);
					boss.transform.position = bossPointNext.transform.position;
					
					// Ping-pong over the indices. With three points the targets run 1, 2, then
					// index 3 flips direction to 1, then 0, then -1 flips back to 1.
					bossPointNextIndex += bossDir;
					if(bossPointNextIndex>bossPoints.length-1 || bossPointNextIndex<0) {
						bossDir *= -1;
						bossPointNextIndex += bossDir*2;
					}

					bossPointNext = bossPoints[bossPointNextIndex] as GameObject;
				}
			
				
			} else boss.rigidbody.velocity = new Vector3(0,0,0);
		}
	}
	
	
	/// <summary>
	/// Sends doFixedUpdate to the sprite transform itself, while updateSpritesheets sends it to
	/// each descendant part.
	/// </summary>
	public virtual void updateSpritesheet (GameObject target) {
		Transform spriteTransform = (getSprite(target).GetComponent(typeof(Transform))) as Transform;
		spriteTransform.SendMessage("doFixedUpdate",SendMessageOptions.DontRequireReceiver);
	}
	
	
	public virtual void updateSpritesheets (GameObject target) {
		int t = 0;
		Array spriteTransforms = new Array(getSprite(target).GetComponentsInChildren(typeof(Transform)));
		
		// Starts at 1 to skip the sprite's own transform, which GetComponentsInChildren lists
		// first.
		for(t=1; t<(spriteTransforms.length); ++t) {
			Transform spriteTransform = spriteTransforms[t] as Transform;
			spriteTransform.SendMessage("doFixedUpdate",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	
	
	/// <summary>
	/// Picks the camera named "Gameplay Camera". If none matches, gameplayCamera stays unset.
	/// </summary>
	public virtual void setCameras () {
		foreach (Camera camera in Camera.allCameras) {
		
			switch(camera.name) {
				case "Gameplay Camera": gameplayCamera = camera; break;
			}
		}
	}
	
	
	public virtual void setSpriteAnimation (GameObject target,string action) {
		Transform spriteTransform = (getSprite(target).GetComponent(typeof(Transform))) as Transform;
		spriteTransform.SendMessage("setAnimation",action,SendMessageOptions.DontRequireReceiver);
	}
	
	
	/// <summary>
	/// Sends the animation name to every part under the sprite but not to the sprite itself, unlike
	/// setSpriteAnimation.
	/// </summary>
	public virtual void setSpriteAnimations (GameObject target,string action) {
		int t = 0;
		Array spriteTransforms = new Array(getSprite(target).GetComponentsInChildren(typeof(Transform)));
		
		for(t=1; t<(spriteTransforms.length); ++t) {
			Transform spriteTransform = spriteTransforms[t] as Transform;
			spriteTransform.SendMessage("setAnimation",action,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	
	
	
	/// <summary>
	/// Takes a string; only "true" sets the flag.
	/// </summary>
	public virtual void setPlayerOverGoal (string over) {
		if(over=="true") playerOverGoal = true;
		else playerOverGoal = false;
	}
	
	
	/// <summary>
	/// Runs once per reset. It freezes the player, turns off gravity and makes the collider a
	/// trigger so nothing moves it further, then plays the win voice for the current club.
	/// setPlayerFinishedVictoryDance later shows the score popup.
	/// </summary>
	public virtual void setPlayerReachedGoal () {
		if(!playerReachedGoal) {
			playerReachedGoal = true;
			player.rigidbody.velocity = new Vector3(0,0,0);
			player.rigidbody.useGravity = false;
			player.collider.isTrigger = true;
			
			switch(playerType) {
				case "Driver": audioWinMale.audio.Play(); break;
				case "Iron": audioWinFemale.audio.Play();
					break;
				case "Putter": audioWinMale.audio.Play(); break;
				case "Special": audioWinBoss.audio.Play(); break;
			}
			
			setSpriteAnimations(player,"victoryStart");
		}
	}
	
	
	/// <summary>
	/// Chooses the score popup from stroke against par, checking an ace first. On par 3, stroke 1
	/// is therefore an ace and earns a special rather than an eagle. Par 4 with stroke 3 gives a
	/// birdie. Any other result passes an empty type, which shows no popup and loads the next level
	/// after 2 seconds.
	/// </summary>
	public virtual void setPlayerFinishedVictoryDance () {
		if(!playerFinishedVictoryDance) {
			playerFinishedVictoryDance = true;
			
			if(stroke==1) {
				specials ++;
				PlayerPrefs.SetInt("specials",specials);
				
				StartCoroutine(showPopup("ace"));
			}
			else if(stroke==par-2) StartCoroutine(showPopup("eagle"));
			else if(stroke==par-1) StartCoroutine(showPopup("birdie"));
			else if(stroke==par) StartCoroutine(showPopup("par"));
			else if(stroke==par+1) StartCoroutine(showPopup("bogey"));
			else if(stroke==par+2) StartCoroutine(showPopup("doubleBogey"));
			else StartCoroutine(showPopup(""));
			
		}
	}
	
	
	public virtual void setPlayerHitBoss() {
		// Fires only if a boss exists, the player was not already hit, has not reached the goal
		// and was not fired this shot, the club is not Special, and the stroke limit is not
		// reached.
		if(boss) if(!playerHitBoss) if(!playerReachedGoal) if(!wasFired) if(playerType!="Special") if(!scoreLimit) {
		
			disableClubButtons(true);
			fadeUI(false);
		
			arrow.SetActiveRecursively(false);

			setSpriteAnimations(player,"idle");
			playerHitBoss = true;
			player.rigidbody.velocity = new Vector3(0,0,0);
			player.rigidbody.useGravity = false;
			player.collider.isTrigger = true;
			
			// Turns the boss to face the player, using the player-minus-boss offset.
			float distDeltaX = player.transform.position.x-boss.transform.position.x;
			float distDeltaZ = player.transform.position.z-boss.transform.position.z;
			float angl = Mathf.Atan2( -distDeltaZ,distDeltaX)/Mathf.PI*180;
			Vector3 bossAngles = boss.transform.eulerAngles;
			bossAngles.y = angl;
			boss.transform.eulerAngles = bossAngles;
			
			// do fire animation
			setSpriteAnimation(boss,"fire");
			
			playCommentary("",false);
			
			// Random.Range with ints excludes the upper bound, so this yields 1 to 6.
			switch(Random.Range(1,7)) {
				case 1:
					audioBossFiring1.audio.Play();
					bossFiringAudio = 1;
					break;
				case 2:
					audioBossFiring2.audio.Play();
					bossFiringAudio = 2;
					break;
				case 3:
					audioBossFiring3.audio.Play();
					bossFiringAudio = 3;
					break;
				case 4:
					audioBossFiring4.audio.Play();
					bossFiringAudio = 4;
					break;
				case 5:
					audioBossFiring5.audio.Play();
					bossFiringAudio = 5;
					break;
				case 6:
					audioBossFiring6.audio.Play();
					bossFiringAudio = 6;
					break;
				default:
					audioBossFiring1.audio.Play();
					bossFiringAudio = 1;
					break;
			}
			
			// If the cancel zone was showing, the player and arrow opacity are restored so the
			// respawned player starts unfaded.
			if(btnCancel.active) {
				btnCancel.active = false;
				fadePlayer(false);
				arrow.SetActiveRecursively(true);
				Color arrowColor = getSprite(arrow).renderer.material.color;
				arrowColor.a = 1;
				getSprite(arrow).renderer.material.color = arrowColor;
				arrow.SetActiveRecursively(false);
			}
		}
	}
	
	
	/// <summary>
	/// Coroutine that plays out a boss hit. It waits for the firing sound to nearly end, plays the
	/// player's fired reaction and groan, shows the penalty popup, waits for the commentary, then
	/// respawns via resetAfterFiring. With firing sound 5 the first wait is 3.75 - 1.2 = 2.55
	/// seconds.
	/// </summary>
	public virtual IEnumerator setBossFinshedFireDance () {
		if(!bossFinshedFireDance) {
		bossFinshedFireDance = true;
		
		// time player dance fired depending on audio
		float soundTime = 0;
		switch(bossFiringAudio) {
			case 1: soundTime = 1.75f; break;
			case 2: soundTime = 2.25f; break;
			case 3: soundTime = 1.75f; break;
			case 4: soundTime = 1.5f; break;
			case 5: soundTime = 3.75f; break;
			case 6: soundTime = 2.5f; break;
			default: soundTime = 1.75f; break;
		}
		yield return new WaitForSeconds(soundTime-1.2f); // wait a bit till the firing sound has almost stops
		setSpriteAnimations(player,"firedStart");
		
		switch(playerType) {
			case "Driver": audioFiredMale.audio.Play(); break;
			case "Iron": audioFiredFemale.audio.Play(); break;
			case "Putter": audioFiredMale.audio.Play(); break;
			case "Special": break;
		}
		
		yield return new WaitForSeconds(1); // wait a bit till the dance is played out
		
		if(commentary!=0) audioGroan.audio.Play();
		StartCoroutine(showPopup("penalty"));
		
		// Yields 1 to 4.
		int clipNum = Random.Range(1,5);
		playCommentary("bossFire"+clipNum,true);
		switch(clipNum) {
			case 1: soundTime = 3.25f; break;
			case 2: soundTime = 2.75f; break;
			case 3: soundTime = 4.5f; break;
			case 4: soundTime = 4.25f; break;
			default: soundTime = 3.25f; break;
		}
		// With commentary off, no clip plays, so a flat 2-second wait is used.
		if(commentary==0) soundTime = 2;
		yield return new WaitForSeconds(soundTime); // wait a bit till the bossFire commentary has faded
		
		resetAfterFiring();
		}
	}
	
	
	/// <summary>
	/// Straight-line distance; for example, (0,0) to (3,4) is 5.
	/// </summary>
	public virtual float getDistanceVector2 (Vector2 point1, Vector2 point2)
	{
		float dist = 0;
		float distX = 0;
		float distY = 0;
		
		distX = point2.x-point1.x;
		distY = point2.y-point1.y;
		dist = Mathf.Sqrt(distX*distX+distY*distY);

		return dist;
	}
	
	
	/// <summary>
	/// Point at radius r and angle a degrees around (ox, oy). With r 10 and a 90 it returns (ox, oy
	/// + 10). The two floats come back in an Array that the caller re-parses.
	/// </summary>
	public virtual Array getCircumferencePoints (float r,float ox,float oy,float a) {
		float x = ox + r * Mathf.Cos(a * Mathf.PI / 180);
		float y = oy + r * Mathf.Sin(a * Mathf.PI / 180);
		
		return new Array(x,y);
	}
	
	
	/// <summary>
	/// Returns the first descendant named "Sprite" whose parent has the same name as obj, or null
	/// if there is none.
	/// </summary>
	public virtual Transform getSprite (GameObject obj)
	{
		int i = 0;
		Transform spriteTransform = null;
		Array childrenTransforms = new Array(obj.GetComponentsInChildren(typeof(Transform)));
		
		for (i=0; i<(childrenTransforms.length); ++i) {
			Transform tempTransform = childrenTransforms[i] as Transform;
			if(tempTransform.name=="Sprite" && tempTransform.parent.name==obj.name) { 
				spriteTransform = tempTransform;
				break; // only get the one sprite...
			}
		}
		
		return spriteTransform;
	}
	
	
	/// <summary>
	/// Moves the player to the start point at rest with gravity on, and clears aim and per-shot
	/// flags. switchPlayer runs before playerHitBoss is cleared, so a respawn after a boss hit
	/// switches to Driver without the choose commentary.
	/// </summary>
	public virtual void positionPlayer () {
		player.transform.position = playerStartPoint.transform.position;
		Vector3 spriteAngles = getSprite(player).transform.eulerAngles;
		spriteAngles.y = playerStartPoint.transform.eulerAngles.y;
		getSprite(player).transform.eulerAngles = spriteAngles;
		
		player.rigidbody.velocity = new Vector3(0,0,0);
		player.rigidbody.useGravity = true;
		player.collider.isTrigger = false;
		force = new Vector3(0,0,0);
		power = 0;
		switchPlayer("Driver");
		arrow.SetActiveRecursively(false);
		setSpriteAnimations(player,"idle");
		disableClubButtons(false);
		touchingOverGame = false;
		playerHitBoss = false;
		bossFinshedFireDance = false;
		playerReachedGoal = false;
		playerFinishedVictoryDance = false;
		playerOverGoal = false;
		touchStartX = -1;
		touchStartY = -1;
	}
	
	
	public virtual void switchPlayer (string type) {
		
		// The first call ignores the requested type and uses the saved "currentClub", falling back
		// to Driver when that is empty too.
		if(playerType.Length==0) type = PlayerPrefs.GetString("currentClub");
		if(type.Length==0) type = "Driver";
		
		int t = 0;
		Array playerToggles = new Array(getSprite(player).GetComponentsInChildren(typeof(Transform)));
		
		// Shows only the child whose name matches the club and hides every other part.
		for(t=1; t<(playerToggles.length); ++t) {
			Transform playerToggle = playerToggles[t] as Transform;
			if(playerToggle.name==type) playerToggle.gameObject.renderer.enabled = true;
			else playerToggle.gameObject.renderer.enabled = false;
		}
		
		string audioToPlay = "";
		switch(type) {
			case "Driver": playerWieghtOffset = 0; audioToPlay="chooseDriver"; break;
			case "Iron": playerWieghtOffset = 1.5f; audioToPlay="chooseIron"; break;
			case "Putter": playerWieghtOffset = 3; audioToPlay="choosePutter"; break;
			case "Special": playerWieghtOffset = 0; audioToPlay="chooseBoss"; break;
		}
		
		// The choose commentary plays only on later switches, and not while the player is being
		// fired.
		if(playerType.Length!=0 && !playerHitBoss) playCommentary(audioToPlay,true);
		
		playerType = type;
		
		PlayerPrefs.SetString("currentClub",playerType);
		
		Array buttons = new Array(hudClubButtons.GetComponentsInChildren(typeof(Transform)));
		
		// Selects the button named "Btn" plus the club, such as BtnIron, and deselects the rest.
		for(t=1; t<(buttons.length); ++t) {
			Transform button = buttons[t] as Transform;
			if(button.name==("Btn"+playerType)) button.SendMessage("setSelected","true",SendMessageOptions.DontRequireReceiver);
			else button.SendMessage("setSelected","false",SendMessageOptions.DontRequireReceiver);
		}
		
		// The boss is drawn at 0.2 alpha while Special is selected, which is also the club
		// setPlayerHitBoss ignores.
		if(boss){
			Array bossParts = new Array(boss.GetComponentsInChildren(typeof(Transform)));
			
			for(t=1; t<(bossParts.length); ++t) {
				Transform bossPart = bossParts[t] as Transform;
				Color partColor = bossPart.renderer.material.color;
				if(playerType=="Special") partColor.a = 0.2f;
				else {
					partColor.a = 1;
				}
				bossPart.renderer.material.color = partColor;
			}
		}
	}
	
	
	/// <summary>
	/// Sets every part under the player's sprite to half alpha, or back to full.
	/// </summary>
	public virtual void fadePlayer (bool fade) {
		int t = 0;
		Array playerParts = new Array(getSprite(player).GetComponentsInChildren(typeof(Transform)));
		
		for(t=1; t<(playerParts.length); ++t) {
			Transform playerPart = playerParts[t] as Transform;
			
			Color partColor = playerPart.gameObject.renderer.material.color;
			if(fade) partColor.a = 0.5f;
			else partColor.a = 1;
			playerPart.gameObject.renderer.material.color = partColor;

		}
	}
	
	
	public virtual void setTouchingOverGame () {
		// The only place touchingOverGame becomes true.
		touchingOverGame = true;
	}
	
	
	/// <summary>
	/// Ends a boss hit by hiding popups, marking the shot as fired and adding the penalty stroke.
	/// </summary>
	public virtual void resetAfterFiring () {
		hidePopups();
		wasFired = true;
		// Respawns only while under the limit. On par 3, stroke 5 respawns and becomes 6; stroke 6
		// does not, and addStroke goes to 7 and shows the limit popup.
		if(stroke < par * 2) {
			positionPlayer();
			if(boss) setSpriteAnimation(boss,"walk");
		}
		
		StartCoroutine(addStroke());

	}
	
	
	/// <summary>
	/// With Global, asks it to load the next level. Without it, the hole is replayed through
	/// resetAfterFiring, which also adds a stroke.
	/// </summary>
	public virtual void getNewLevel () {
		if(global) {
			loadingNextLevel = true;
			GameObject.Find("Global").SendMessage("loadSection","nextLevel",SendMessageOptions.DontRequireReceiver);
		}
		else {
			resetAfterFiring();
		}
	}
	
	
	public virtual void pauseGame () {
		// Ignores toggles within 15 frames of the last one; after a toggle at frame 100, calls
		// before frame 115 do nothing.
		if (Time.frameCount < prevPauseFrameCount + 15 && prevPauseFrameCount != 0) return;
		prevPauseFrameCount = Time.frameCount;
		
		paused = !paused;
		
		Array audioSources = new Array(section.GetComponentsInChildren(typeof(AudioSource)));
		
		int i;
		
		AudioSource r = null;
		
		if(paused) {
			// A time scale of 0 stops FixedUpdate and the WaitForSeconds delays in the coroutines
			// until unpause.
			Time.timeScale = 0;

			for(i=0; i<(audioSources.length); ++i) {
				r = audioSources[i] as AudioSource;
				if(r.isPlaying) {
					pausedAudioClips.push(r);
					r.Pause();
				}
			}
			
			hudBlackTransparentOverlay.active = true;
			hudScorecard.SetActiveRecursively(true);
			// A normal pause shows the scorecard with its game-over part hidden.
			GameObject go = GameObject.Find("GameOverDisplay");
			go.SetActiveRecursively(false);
			
			btnPlayPause.SendMessage("setState","on",SendMessageOptions.DontRequireReceiver);
			
			if(global) global.SendMessage("setScoreDisplay",SendMessageOptions.DontRequireReceiver);
		}
		else { // unpause
			Time.timeScale = 1;

			for(i=0; i<(pausedAudioClips.length); ++i) {
				r = pausedAudioClips[i] as AudioSource;
				r.Play();
			}
			pausedAudioClips = new Array();
			
			hudBlackTransparentOverlay.active = false;
			hudScorecard.SetActiveRecursively(false);
			
			btnPlayPause.SendMessage("setState","off",SendMessageOptions.DontRequireReceiver);
		}
		
	}
	
	/// <summary>
	/// Freezes time and pauses playing audio, shows the scorecard, and removes the gameplay display
	/// and the play/pause button. A non-empty score string with an EnterName prompt present starts
	/// name entry; otherwise the prompt is destroyed.
	/// </summary>
	public virtual void gameOver (string scoreStr) {
		
		Array audioSources = new Array(section.GetComponentsInChildren(typeof(AudioSource)));

		AudioSource r = null;

		int i;
		Time.timeScale = 0;

		for(i=0; i<(audioSources.length); ++i) {
			r = audioSources[i] as AudioSource;
			if(r.isPlaying) {
				pausedAudioClips.push(r);
				r.Pause();
			}
		}
		
		hudBlackTransparentOverlay.active = true;
		hudScorecard.SetActiveRecursively(true);
		
		GameObject go = GameObject.Find("GameplayDisplay");
		Destroy(go);
		btnPlayPause.SetActiveRecursively(false);
			
		if(global) global.SendMessage("setScoreDisplay",SendMessageOptions.DontRequireReceiver);
		
		GameObject enterName = GameObject.Find("EnterName");
		if(enterName) {
			if(scoreStr.Length!=0) {
				scoreString = scoreStr;
				showingHighScore = true;
			}
			else Destroy(enterName);
		}
	}
	
	
	/// <summary>
	/// Shows one popup with its commentary and, except for penalty and limit, waits and then loads
	/// the next level. An unknown or empty type finds no popup and only waits 2 seconds.
	/// </summary>
	public virtual IEnumerator showPopup (string type) {
		hidePopups();
		
		popup = null;
		string audioToPlay = "";
		float audioWaitFor = 0;
		switch(type) {
			case "ace":
				popup = GameObject.Find("PopupAce");
				audioToPlay = "scoreAce";
				audioWaitFor = 1.5f;
				break;
			case "birdie":
				popup = GameObject.Find("PopupBirdie");
				audioToPlay = "scoreBirdie";
				audioWaitFor = 1.5f;
				break;
			case "bogey":
				popup = GameObject.Find("PopupBogey");
				audioToPlay = "scoreBogey";
				audioWaitFor = 2.5f;
				break;
			case "doubleBogey":
				popup = GameObject.Find("PopupDoubleBogey");
				audioToPlay = "scoreDoubleBogey";
				audioWaitFor = 1;
				break;
			case "eagle":
				popup = GameObject.Find("PopupEagle");
				audioToPlay = "scoreEagle";
				audioWaitFor = 1;
				break;
			case "par":
				popup = GameObject.Find("PopupPar");
				audioToPlay = "scorePar";
				audioWaitFor = 1;
				break;
			case "doublePar":
				popup = GameObject.Find("PopupDoublePar");
				audioWaitFor = 1;
				break;
			case "penalty":
				popup = GameObject.Find("PopupPenalty");
				audioWaitFor = 1;
				break;
			case "limit":
				popup = GameObject.Find("PopupLimit");
				audioToPlay = "scoreStrokeLimit";
				audioWaitFor = 5.5f;
				break;
			default:
				break;
		}
		
		// On hole 18, every type but penalty uses the finish commentary instead: "finishGood" when
		// the total is 66 or less, otherwise "finishBad".
		if(globalScript) if(type!="penalty") if(globalScript.hole==18) {
			if(globalScript.total<=66) {
				audioToPlay = "finishGood";
				audioWaitFor = 4;
			}
			else {
				audioToPlay = "finishBad";
				audioWaitFor = 4;
			}
		}
		
		switch(type) {
			case "ace": showPapers = true; break;
			case "birdie": showPapers = true; break;
			case "eagle": showPapers = true; break;
			case "par": showPapers = true; break;
			default: showPapers = false; break;
		}

		// Applause and the papers animation play first, with a 0.5-second delay, before the popup
		// is shown.
		if(popup) {
			if(showPapers) {
				if(commentary!=0) audioClap.audio.Play();
				tpsPapers.animation.Play();
				yield return new WaitForSeconds(0.5f);
			}
			popup.renderer.enabled = true;
			if(audioToPlay.Length!=0) playCommentary(audioToPlay,true);
		}
		if(type=="limit") {
			scoreLimit = true;
			if(boss) getSprite(boss).SendMessage("stopAnimation",SendMessageOptions.DontRequireReceiver);
		}
		
		// Penalty and limit return here because setBossFinshedFireDance and addStroke handle what
		// follows.
		if(type=="penalty" || type=="limit") yield break;
		
		if(commentary==0) audioWaitFor = 0;
		
		// For example, a birdie with commentary waits 3.5 + 1.5 = 5 seconds and a bogey waits 3 +
		// 2.5 = 5.5 seconds.
		float waitTime = 2;
		if(showPapers) waitTime = 3.5f + audioWaitFor;
		else if(popup) waitTime = 3 + audioWaitFor;
		yield return new WaitForSeconds(waitTime);
		
		getNewLevel();
	}
	
	
	/// <summary>
	/// Disables every renderer under Popups, including Popups itself.
	/// </summary>
	public virtual void hidePopups () {
		GameObject popups = GameObject.Find("Popups");
		
		Array transforms = new Array(popups.GetComponentsInChildren(typeof(Transform)));

		for(int j=0; j<transforms.length; ++j) {
			Transform t = transforms[j] as Transform;
			if(t.gameObject.renderer) t.gameObject.renderer.enabled = false;
		}
	}
	
	
	/// <summary>
	/// Sends setDigit only to the first transform with the matching name; nothing happens if there
	/// is none.
	/// </summary>
	public virtual void setHudValue (GameObject hudObj,string textbox,string value) {
		int i = 0;
		Array transforms = new Array(hudObj.GetComponentsInChildren(typeof(Transform)));
		
		for (i=0; i<(transforms.length); ++i) {
			Transform tempTransform = transforms[i] as Transform;
			if(tempTransform.name==textbox) {
				tempTransform.SendMessage("setDigit",value,SendMessageOptions.DontRequireReceiver);
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Dims every club button to 0.1 alpha or restores it, and toggles the blocker object to match.
	/// </summary>
	public virtual void disableClubButtons (bool disable) {
		Array buttonTransforms = new Array(hudClubButtons.GetComponentsInChildren(typeof(Transform)));
		
		for(int i=1; i<(buttonTransforms.length); ++i){
			Transform buttonTransform = buttonTransforms[i] as Transform;
			
			Color buttonColor = buttonTransform.renderer.material.color;
			if(disable) buttonColor.a = 0.1f;
			else buttonColor.a = 1;
			buttonTransform.renderer.material.color = buttonColor;
		}
		
		buttonBlocker.active = disable;
	}
	
	
	/// <summary>
	/// Dims or restores the level stats parts and the play/pause button. fadedUI lets updatePlayer
	/// restore them once on release.
	/// </summary>
	public virtual void fadeUI (bool fade) {
		int i;
		Array transforms = new Array(hudCurrentLevelStats.GetComponentsInChildren(typeof(Transform)));
		
		for (i=1; i<(transforms.length); ++i) {
			Transform tempTransform = transforms[i] as Transform;
			Color tempColor = tempTransform.renderer.material.color;
			Color playPauseColor;
			if(fade) {
				tempColor.a = 0.1f;
				tempTransform.renderer.material.color = tempColor;
				playPauseColor = btnPlayPause.renderer.material.color;
				playPauseColor.a = 0.1f;
				btnPlayPause.renderer.material.color = playPauseColor;
			}
			else {
				tempColor.a = 1;
				tempTransform.renderer.material.color = tempColor;
				playPauseColor = btnPlayPause.renderer.material.color;
				playPauseColor.a = 1;
				btnPlayPause.renderer.material.color = playPauseColor;
			}
		}
		
		fadedUI = fade;
	}
	
	
	/// <summary>
	/// Advances the stroke. Within twice par, it reports and saves the stroke, so position (1.5, 0,
	/// -2) on stroke 3 is stored as "1.5,0,-2,3". Past the limit and with Global, it shows the
	/// limit popup and requests the next level after 8.5 seconds, or after 3 seconds without
	/// commentary.
	/// </summary>
	public virtual IEnumerator addStroke () {
		stroke ++;
		
		if(stroke <= par * 2) { // restrict player to a maximum amount of strokes (usually 6 for 3 par)
			if(global) global.SendMessage("setStroke",stroke.ToString(),SendMessageOptions.DontRequireReceiver);
			else setHudValue(hudCurrentLevelStats,"TxtHudStroke",stroke.ToString());

			saveState = new Array();
			saveState.push(player.transform.position.x);
			saveState.push(player.transform.position.y);
			saveState.push(player.transform.position.z);
			saveState.push(stroke);
			string saveStateStr = "";
			int i = 0;
			while(i < saveState.length) {
				// Invariant culture keeps the periods that Start's comma split and parseFloat rely
				// on.
				saveStateStr += System.Convert.ToString(saveState[i],CultureInfo.InvariantCulture);
				if(i < saveState.length -1) saveStateStr += ",";
				i++;
			}
			PlayerPrefs.SetString("saveState",saveStateStr);
		}
		else {
			if(global) {
				loadingNextLevel = true;
				StartCoroutine(showPopup("limit"));
				
				
				if(commentary!=0) {
					yield return new WaitForSeconds(8.5f);
					global.SendMessage("loadSection","nextLevel",SendMessageOptions.DontRequireReceiver);
				}
				else {
					yield return new WaitForSeconds(3);
					global.SendMessage("loadSection","nextLevel",SendMessageOptions.DontRequireReceiver);
				}
				
			}
		}
	}
	
	
	public virtual void setPar (string p) {
		par = UnityBuiltins.parseInt(p);
	}
	
	
	/// <summary>
	/// Scales every source under Audio by the saved percentage; with 50, each volume is halved. The
	/// loop starts at 1 to skip the Audio object itself.
	/// </summary>
	public virtual void setAudioVolume () {
		volumeSFX = PlayerPrefs.GetFloat("volumeSFX");
		
		GameObject allAudio = GameObject.Find("Audio");
		Array audioTransforms = new Array(allAudio.GetComponentsInChildren(typeof(Transform)));
		
		int i;
		
		for(i=1; i<(audioTransforms.length); ++i){
			Transform audioTransform = audioTransforms[i] as Transform;
			audioTransform.gameObject.audio.volume = audioTransform.gameObject.audio.volume * volumePercent();
		}
	}
	
	
	public virtual float volumePercent() {
		return volumeSFX/100;
	}
	
	
	/// <summary>
	/// The speed arrives as a string, so "0.8" at an effect volume of 50 plays the hit at 0.4.
	/// </summary>
	public virtual void playWallCollisionSound (string speedStr) {
		float speedFloat = UnityBuiltins.parseFloat(speedStr);
		audioPlayerHit.audio.volume = speedFloat * volumePercent();
		audioPlayerHit.audio.Play();
	}
	
	
	/// <summary>
	/// Collects consecutively numbered BossPoint objects, then keeps at most the first three.
	/// BossPoint0 must exist, because the boss is always placed there.
	/// </summary>
	public virtual void setBossPoints() {
		GameObject o = null;
		int i = 0;
		while(GameObject.Find("BossPoint"+i)) {
			o = GameObject.Find("BossPoint"+i);
			bossPoints.push(o);
			i++;
		}
		
		GameObject p0 = GameObject.Find("BossPoint0");
		GameObject p1 = GameObject.Find("BossPoint1");
		GameObject p2 = GameObject.Find("BossPoint2");
		
		// With two or three points, the boss starts at point 0 heading to point 1. With only point
		// 0, the list is emptied and updateBoss leaves the boss still.
		if(p2) {
			boss.transform.position = p0.transform.position;
			bossPoints = new Array(p0,p1,p2);
			bossPointNextIndex = 1;
			bossPointNext = p1;
		}
		else if(p1) {
			boss.transform.position = p0.transform.position;
			bossPoints = new Array(p0,p1);
			bossPointNextIndex = 1;
			bossPointNext = p1;
		}
		else {
			boss.transform.position = p0.transform.position;
			bossPoints = new Array();
		}
		
	}
	
	/// <summary>
	/// With play false, stops the current clip. Otherwise, a clip is played unless commentary is
	/// off or the name was already used; the current clip is stopped first so only one commentary
	/// line plays at a time.
	/// </summary>
	public virtual void playCommentary (string clipName,bool play) {
		// play commentary if not used
		if(!play) {
			if(currentCommentary) currentCommentary.audio.Stop();
		}
		else {
			if(commentary == 0) return; // check user preferences
			
			bool unused = true;
			int i;
			for(i=0; i<(usedCommentary.length); ++i) {
				string s = usedCommentary[i].ToString();
				if(s==clipName) {
					unused = false;
					break;
				}
			}
			
			if(!unused) return;
			
			if(currentCommentary) currentCommentary.audio.Stop();
			
			switch(clipName) {
				case "chooseBoss": currentCommentary = audioChooseBoss; break;
				case "chooseDriver": currentCommentary = audioChooseDriver; break;
				case "chooseIron": currentCommentary = audioChooseIron; break;
				case "choosePutter": currentCommentary = audioChoosePutter; break;
				case "finishBad": currentCommentary = audioFinishBad; break;
				case "finishGood": currentCommentary = audioFinishGood; break;
				case "hole1": currentCommentary = audioHole1; break;
				case "hole4": currentCommentary = audioHole4; break;
				case "hole7": currentCommentary = audioHole7; break;
				case "hole10": currentCommentary = audioHole10; break;
				case "hole13": currentCommentary = audioHole13; break;
				case "hole16": currentCommentary = audioHole16; break;
				case "scoreAce": currentCommentary = audioScoreAce; break;
				case "scoreBirdie": currentCommentary = audioScoreBirdie; break;
				case "scoreBogey": currentCommentary = audioScoreBogey; break;
				case "scoreDoubleBogey": currentCommentary = audioScoreDoubleBogey; break;
				case "scoreEagle": currentCommentary = audioScoreEagle; break;
				case "scorePar": currentCommentary = audioScorePar; break;
				case "scoreStrokeLimit": currentCommentary = audioScoreStrokeLimit; break;
				case "useBoss": currentCommentary = audioUseBoss; break;
				case "useDriver": currentCommentary = audioUseDriver; break;
				case "useIron": currentCommentary = audioUseIron; break;
				case "usePutter": currentCommentary = audioUsePutter; break;
				case "bossFire1": currentCommentary = audioBossFire1; break;
				case "bossFire2": currentCommentary = audioBossFire2; break;
				case "bossFire3": currentCommentary = audioBossFire3; break;
				case "bossFire4": currentCommentary = audioBossFire4; break;
				default: break;
			}
			
			// Boss-fire clips are never marked as used, so they can play after every boss hit.
			if(clipName!="bossFire1" && clipName!="bossFire2" && clipName!="bossFire3" && clipName!="bossFire4") usedCommentary.Push(clipName);
			
			if(!currentCommentary.audio.isPlaying) currentCommentary.audio.Play();
		}
	}
}
