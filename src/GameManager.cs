/*
 * Runs one level of a horse-and-cart cargo game: it spawns or restores the horse, cart and cargo,
 * wires them to the player controller, camera and ropes, and then watches for game over, horse
 * fatigue and level completion. The `Player` record from `prefManager` is the shared saved state;
 * nearly every path fetches it, changes fields and writes it back with `SetPlayer`. Per-level
 * state is held in the flags `gameResuming`, `horseWaiting` and `levelCompleted`, and in one-shot
 * guards that let the game-over, level-complete and horse-wait handlers each fire once. `Start`
 * must locate the managers before any other method uses them. `Pause` snapshots positions and the
 * wait timer, which `GameStart` and `Resume` later rebuild.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

	/// <summary>
	/// Indexed by `player.SelectedHorse`. `vehiclePrefabs` and `cargoPrefabs` below are both
	/// indexed by `player.SelectedCart`, so the cargo layout follows the chosen cart.
	/// </summary>
	public HorseObject[] horsePrebs;
	public VehicleObject[] vehiclePrefabs;
	public CargoObject[] cargoPrefabs;
	/// <summary>
	/// Instantiated once per saved cargo position when a paused game is rebuilt.
	/// </summary>
	public GameObject OneCargoPrefab;

    [HideInInspector]
    public GameObject selectedHorse;
    [HideInInspector]
    public int selectedHorseInt;

	private GuiManager guiManager;
	private AudioManager audioManager;
	private PrefManager prefManager;
	private InputManager inputManager;
	private ButtonScripts buttonScripts;
	public bool gamePause;
	private LocomotionPlayer playerControl;

	private Player player;
	private TimerCS timer;
	private TimerHorseWait timerHorseWait;
	[HideInInspector]
	public GameObject vehicle;
	private Vagoon selectedVagoon;
	private GameObject cargo;
	public bool gameOver;
	/// <summary>
	/// True while the level is in play and the main timer should run. `Update` pauses the timer
	/// every frame while this is false or the horse is waiting.
	/// </summary>
	private bool gameResuming;
	private bool horseWaiting;
	/// <summary>
	/// Once set, it blocks the game-over branch in `Update`, so a completed level cannot also end
	/// as a loss.
	/// </summary>
	private bool levelCompleted;

		public Transform horseSelectPoint;
		public Transform horseSelectCameraPoint;
		/// <summary>
		/// Indexed by `player.LevelPlaying - 1`, so level 1 uses element 0.
		/// </summary>
		public List<GameObject> cargoArrivalPlaces;

		/// <summary>
		/// Set by `UseTool` and read later by `Use`, after the player confirms the choice.
		/// </summary>
		private int toolItem;
		/// <summary>
		/// `tool1Rate`, `tool2Rate` and `vungleRate` are power values assigned directly to the
		/// horse. `tool3Rate` and `tool4Rate` are multipliers, and `tool5Rate` is a fraction of
		/// earned coins.
		/// </summary>
		public float tool1Rate = 25;
		public float tool2Rate = 60.0f;
		public float vungleRate = 25f;
		public float tool3Rate = 1.05f;
		public float tool4Rate = 1.05f;
		public float tool5Rate = 0.05f;

		/// <summary>
		/// One-shot guards: each handler clears its flag when it runs. `GameStart` re-arms all
		/// three, and `GameResume` re-arms the horse-wait guard.
		/// </summary>
		public bool gameOverSound = true;
		public bool levelcompletedSound = true;
		public bool horseWaitSound = true;

		/// <summary>
		/// Static, so the coin bonus state is shared across instances. It is reset on every
		/// `GameStart`.
		/// </summary>
		public static bool usingTool5 = false;


		public void Awake()
		{
				SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
		}

    void Start()
	{
		// Fills the manager references that every later call relies on, so it has to run before
		// the background music call.
		FindManagers();
        audioManager.playBackgroundMusic(true);


		GeneralSettings.SystemLanguageControl();
	}

	void FindManagers()
	{
		// All of these components are taken from the first object tagged "Manager"; if none is
		// found, these calls throw.
		guiManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<GuiManager>();
		audioManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<AudioManager>();
		prefManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<PrefManager>();
		inputManager = GameObject.FindGameObjectWithTag("Manager").GetComponent<InputManager>();
		buttonScripts = GameObject.FindGameObjectWithTag("Manager").GetComponent<ButtonScripts>();

		timer = GameObject.FindGameObjectWithTag("Manager").GetComponent<TimerCS>();
		timerHorseWait = GameObject.FindGameObjectWithTag("Manager").GetComponent<TimerHorseWait>();
	}
    void Update()
	{

    // Runs only once per level, because `gameOverSound` is cleared inside. It destroys the level
    // objects and clears the saved resume and wait flags, so the next start is fresh.
    if(gameOver && !horseWaiting && !levelCompleted && gameOverSound){
			Destroy(selectedHorse);
			Destroy(selectedVagoon.gameObject);
			Destroy(cargo);

			guiManager.PanelGameOver();
		audioManager.playSoundEffect(SoundEffects.GameOverSoundEffect, false);
			gameOverSound = false;
			player = prefManager.GetPlayer();
			player.GameResuming = false;
			player.HorseWaiting = false;
			
			gameResuming = false;
			horseWaiting = false;
			prefManager.SetPlayer(player);
			timer.PauseTimer();
		}
		// After a game over `gameResuming` is false, so from then on this keeps the main timer
		// paused.
		if(gameResuming && !horseWaiting)
			guiManager._PanelUst.time.text = timer.GetTime();
		else
		timer.PauseTimer();
		
        if(horseWaiting){
			
			guiManager._PanelHorseWait.txtTime.text = timerHorseWait.GetTime();
			
            // When the wait runs out, the horse returns to full power 100 both in the scene and in
            // the saved record.
            if(timerHorseWait.TimeFinished){
				GameResume();
				selectedHorse.GetComponent<Horse > ().Power = 100;
				player = prefManager.GetPlayer();
				player.HorseLastPower[selectedHorseInt] = 100;
				player.HorseWaiting = false;
				prefManager.SetPlayer( player);
			}
        }
    }

    /// <summary>
    /// Ends a horse wait: it re-arms the wait guard, swaps the wait timer for the main timer and
    /// shows the play panel.
    /// </summary>
    public void GameResume()
	{
		horseWaiting = false;
		horseWaitSound = true;
		timerHorseWait.PauseTimer();
		timer.UnPauseTimer();
		gameResuming = true;
		guiManager.PanelGameStart();
	}
	
	/// <summary>
	/// Starts or rebuilds a level. When `player.GameResuming` is set, objects are recreated at
	/// their saved poses; otherwise the horse is moved to its start pose and fresh cart and cargo
	/// are spawned.
	/// </summary>
	public void GameStart()
	{
		usingTool5 = false;
		gameResuming = true;
		timer.UnPauseTimer();
		gameOverSound = true;
		levelcompletedSound = true;
		levelCompleted = false;
		horseWaitSound = true;
	
		
	
		player = prefManager.GetPlayer();
		
		audioManager.playBackgroundFarm(true);
		guiManager.PanelGameStart();
		cargoArrivalPlaces[player.LevelPlaying - 1].SetActive(true);
		
		if(player.GameResuming){
			selectedHorseInt = player.SelectedHorse;
			selectedHorse = (GameObject) Instantiate(horsePrebs[player.SelectedHorse].HorsePrefab, player.LastHorsePosition, player.LastHorseRotation);
			vehicle = (GameObject) Instantiate(vehiclePrefabs[player.SelectedCart].VehiclePrefab, player.LastCartPosition, player.LastCartRotation);
			selectedVagoon = vehicle.GetComponent< Vagoon > ();
			
			// The rebuilt pieces are held under one object, so a game over removes them all.
			cargo = new GameObject("Cargo");
			// Positions and rotations are paired by index. `Pause` fills both lists in the same
			// loop, so they have equal length.
			int j = 0;
				foreach (Vector3 pos in player.LastCargoPositions)
				{				
					((GameObject) Instantiate(OneCargoPrefab, pos, player.LastCargoRotations[j])).transform.parent = cargo.transform;
					j++;
				}
		}
		else{
			selectedHorse.transform.position = horsePrebs[selectedHorseInt].StartPosition;
			selectedHorse.transform.rotation = Quaternion.Euler(horsePrebs[selectedHorseInt].StartRotation);
			vehicle = (GameObject) Instantiate(vehiclePrefabs[player.SelectedCart].VehiclePrefab, vehiclePrefabs[player.SelectedCart].StartPosition, Quaternion.Euler(vehiclePrefabs[player.SelectedCart].StartRotation));
			selectedVagoon = vehicle.GetComponent< Vagoon > ();
			// On a fresh start the whole cargo load is one prefab chosen by the selected cart.
			cargo = (GameObject) Instantiate(cargoPrefabs[player.SelectedCart].CargoPrefab, cargoPrefabs[player.SelectedCart].StartPosition, Quaternion.Euler(cargoPrefabs[player.SelectedCart].StartRotation));
		}
			// Restores the horse's stored power; a rested horse at 100 keeps 100 until tools
			// modify it below.
			selectedHorse.GetComponent< Horse > ().Power = player.HorseLastPower[selectedHorseInt];
			
		// The controller is found under the spawned vehicle and is given the horse, its control
		// and `Horse` components, and the cart.
		playerControl = vehicle.GetComponentInChildren< LocomotionPlayer > ();
        playerControl.currentHorse = selectedHorse;
        playerControl.currentHorse.GetComponent< HorseControl > ().canControll = true;
        playerControl.horseControl = playerControl.currentHorse.GetComponent< HorseControl > ();
        playerControl.horse = playerControl.currentHorse.GetComponent< Horse > ();
        playerControl.horse.hasCargo = true;
        playerControl.horse.currentVagoon = selectedVagoon;
        playerControl.ridingHorse = true;

        int i = 0;
			// The cart hinge is attached to the horse body. Each cargo joint point on the horse
			// starts one rope, matched by index, so the cart needs at least that many ropes.
			selectedVagoon.GetComponent<HingeJoint>().connectedBody = selectedHorse.rigidbody;
        foreach (GameObject jp in selectedHorse.GetComponent< Horse > ().cargoJointPoints) {
            selectedVagoon.ropes[i].RopeStart = jp;
            selectedVagoon.ropes[i].Regenerate(false);
            
            i++;
        }
			
			// The camera targets are replaced, not added to, so targets from an earlier vehicle
			// are dropped.
			Camera.main.GetComponent<cameraFollow>().targets.Clear();
        foreach (Transform t in playerControl.cameraTargets){
            Camera.main.GetComponent<cameraFollow>().targets.Add(t);
		}
        Camera.main.GetComponent<cameraFollow>().selectedCamera = 1;
			
		if(player.LevelPlaying == 1)
		{
			StartCoroutine(guiManager.ShowMap());
		}
		player.SelectedHorse = selectedHorseInt;
		if(!player.GameResuming)
		{
			// Tools 3 to 5 are spent only on a fresh start, one item each taken from the end of
			// its list. A resumed level keeps the boosts already baked into the saved power.
			if(player.PlayerTool3.Count > 0)
			{
				player.PlayerTool3.RemoveAt(player.PlayerTool3.Count - 1);
				guiManager._PanelUst.item3.gameObject.SetActive(true);
				// The multipliers stack. With both rates at 1.05, power 100 becomes 105 and then
				// 110.25.
				selectedHorse.GetComponent<Horse>().Power *= tool3Rate;
			}

			if(player.PlayerTool4.Count > 0)
			{
				player.PlayerTool4.RemoveAt(player.PlayerTool4.Count - 1);
				guiManager._PanelUst.item4.gameObject.SetActive(true);				
				selectedHorse.GetComponent<Horse>().Power *= tool4Rate;
			}
				
			if(player.PlayerTool5.Count > 0)
			{
				player.PlayerTool5.RemoveAt(player.PlayerTool5.Count - 1);
				// This only sets the flag; the bonus itself is paid in `CalculateCoinTotal`.
				usingTool5 = true;
				guiManager._PanelUst.item5.gameObject.SetActive(true);
				
			}
		}
		else
		{
			// Restores any horse wait that was running when the game was paused.
			Resume();
		}

		prefManager.SetPlayer( player);
			
	}

	private int CalculateSuccess()
	{
		// Integer percentage rounded down: 3 of 4 cargo gives 300 / 4 = 75. A `totalCargoCount` of
		// zero throws a divide-by-zero exception.
		return selectedVagoon.cargoCount * 100 / selectedVagoon.totalCargoCount;
	}
	
	private int CalculateCoinEarned()
	{
		return selectedVagoon.cargoCount * 100;
	}

	private int CalculateCoinExtra()
	{
			// Truncated to an int. With the default rate of 0.05, 3 cargo gives 300 × 0.05 = 15.
			return (int)(selectedVagoon.cargoCount * 100 * tool5Rate);
	}
	
	private int CalculateCoinLost()
	{
		// Each undelivered piece costs 100: 4 total and 3 delivered gives 100.
		return (selectedVagoon.totalCargoCount - selectedVagoon.cargoCount) * 100;
	}
	
	private int CalculateCoinTotal()
	{
		// With tool 5 active, 3 cargo gives 300 + 15 = 315.
		if(usingTool5) {
			return CalculateCoinEarned() + CalculateCoinExtra();
		}

		return CalculateCoinEarned();
	}

		public void LevelComplete()
		{
		
				// Guarded so repeated calls save coins and sounds only once per level.
				if(levelcompletedSound) {
					// Releases both forward inputs so the horse stops moving during the results
					// screen.
					inputManager.BtnForwardSpeedUp();
					inputManager.BtnForwardUp();
						levelCompleted = true;
						levelcompletedSound = false;
						gameResuming = false;

					audioManager.playSoundEffect(SoundEffects.LevelCompletedEffect, false);
					audioManager.playSoundEffect(SoundEffects.SuccessEffect, false);
						guiManager._PanelLevelCompleted.txtTime.text = timer.GetTime();

						player = prefManager.GetPlayer();

						// Records the next level's number, with no duplicates, so finishing a
						// level once is enough.
						int levelNext = player.LevelPlaying + 1;
						if(!player.CompletedLevels.Contains(levelNext))
						{
								player.CompletedLevels.Add(levelNext);
						}

						player.HorseLastPower[selectedHorseInt] = selectedHorse.GetComponent<Horse>().Power;
						player.EarnedCoin += CalculateCoinTotal();
						player.GameResuming = false;
				
						prefManager.SetPlayer(player);

						// Shows the results buttons after 3 seconds, while the counters run.
						StartCoroutine(LevelCompleteButtons());
				}
		}

		public IEnumerator LevelCompleteButtons()
		{
				yield return new WaitForSeconds(3);
				guiManager._PanelLevelCompleted.Buttons.SetActive(true);
		}
	
	public IEnumerator LevelCompleteAnimation()
	{
		// Skipped entirely after a game over. Otherwise it saves the result through
		// `LevelComplete` and then animates the counters.
		if(!gameOver)
		{
									
			guiManager.PanelLevelCompleted();


			LevelComplete();

			// Counts from 0 to the success value inclusive at 0.03 s per step, so 75% takes 76
			// steps.
			for (int i = 0; i <= CalculateSuccess(); i++)
			{
				yield return new WaitForSeconds(0.03f);
				guiManager._PanelLevelCompleted.txtPuan.text = i.ToString() + "%";
			}
			
				// Coin counters step by 10. Since every amount is a multiple of 100, the final
				// step lands on the exact value. The tool 5 bonus, however, may not be a multiple
				// of 10, so the total is set to its exact value after its counter.
				for (int i = 0; i <= CalculateCoinEarned(); i+=10)
				{
						yield return new WaitForSeconds(0.001f);
						guiManager._PanelLevelCompleted.txtCargoPoint.text = i.ToString();
						if (usingTool5)
						{
								guiManager._PanelLevelCompleted.txtCargoPoint.text += " + " + CalculateCoinExtra();
						}
				}
				
				// Counts down in steps of 10 to the negative of the lost coins, so losing 100
				// shows 0, −10, … −100.
				for (int i = 0; i >= -CalculateCoinLost(); i-=10)
				{
						yield return new WaitForSeconds(0.001f);
						guiManager._PanelLevelCompleted.txtLostCargoPoint.text = i.ToString();
				}
			
				for (int i = 0; i <= CalculateCoinTotal(); i+=10)
				{
						yield return new WaitForSeconds(0.001f);
						guiManager._PanelLevelCompleted.txtTotalPoint.text = i.ToString();
				}
				guiManager._PanelLevelCompleted.txtTotalPoint.text = CalculateCoinTotal().ToString();
			
		
		}
	}

    public void OnApplicationPause(bool paused)
    {
        // On pause the level is saved; on return the manager references are looked up again before
        // the level is restored.
        if (paused)
        {
            Pause();
        }
        else
        {
            FindManagers();
            Resume();
        }

    }

	public void Pause()
	{
		// Saves only while a level is running, so menus and finished levels leave the saved record
		// untouched.
		if (gameResuming)
		{
			player = prefManager.GetPlayer();
			player.HorseLastPower[selectedHorseInt] = selectedHorse.GetComponent<Horse>().Power;

			player.GameResuming = true;
			//Cargo Positions			
			player.LastCargoPositions.Clear();
			player.LastCargoRotations.Clear();
			// The cart's `cargos` list defines which pieces are restored later; each one is
			// recreated from `OneCargoPrefab`.
			foreach (GameObject cargo in selectedVagoon.cargos)
			{
				player.LastCargoPositions.Add(cargo.transform.position);
				player.LastCargoRotations.Add(cargo.transform.rotation);
			}
			//Horse Pos
			player.LastHorsePosition = selectedHorse.transform.position;
			player.LastHorseRotation = selectedHorse.transform.rotation;
			//Cart Pos
			player.LastCartPosition = vehicle.transform.position;
			player.LastCartRotation = vehicle.transform.rotation;
						
			// Stores the remaining wait time together with the wall-clock moment, so `Resume` can
			// subtract the time spent away.
			if (horseWaiting)
			{				
				player.HorseLastFatigueTime = timerHorseWait.GetSaveTime();
				player.HorseLastFatigueSaveTime = System.DateTime.Now;
				player.HorseWaiting = true;
				timerHorseWait.PauseTimer();
			}

			prefManager.SetPlayer(player);
		}
		
	}

    void Resume()
    {
        player = prefManager.GetPlayer();
        // Acts only when a wait was saved mid-level; otherwise it just reloads the record.
        if (player.GameResuming && player.HorseWaiting)
        {
            // Compares the total time away with the timer's `minutes` field. If more has passed,
            // the wait is treated as finished.
            if ((System.DateTime.Now - player.HorseLastFatigueSaveTime).TotalMinutes > timerHorseWait.minutes)
            {				
                // Falls back to the tagged horse when the reference is lost. If no horse exists,
                // nothing is resumed.
                if (selectedHorse == null)
                {
                    selectedHorse = GameObject.FindGameObjectWithTag("Horse");
                }

                if (selectedHorse != null)
                {
                    GameResume();
					player.HorseWaiting = false;
					player.HorseLastPower[selectedHorseInt] = 100;
					prefManager.SetPlayer( player);
					selectedHorse.GetComponent<Horse > ().Power = 100;
                }
            }
            else
            {
				horseWaiting = true;
				horseWaitSound = true;
                gameResuming = true;
                // The time away is taken off once, by its hour, minute and second parts. For
                // example, 90 seconds away gives hour 0, minute 1 and second 30, and each is
                // subtracted from its own field of the saved time.
                int hour = (System.DateTime.Now - player.HorseLastFatigueSaveTime).Hours;
                int minute = (System.DateTime.Now - player.HorseLastFatigueSaveTime).Minutes;
                int second = (System.DateTime.Now - player.HorseLastFatigueSaveTime).Seconds;
                // A field can go negative, for example 10 saved seconds minus 30 gives −20, and it
                // is passed to `SetTime` as is.
                float savedHour = player.HorseLastFatigueTime.x - hour;
                float savedMinute = player.HorseLastFatigueTime.y - minute;
                float savedSecond = player.HorseLastFatigueTime.z - second;

                timerHorseWait.SetTime(new Vector3(savedHour, savedMinute, savedSecond));
                timerHorseWait.UnPauseTimer(); 
            }
        }              
    }

#region Tools
	
    public void HorseWait()
	{
		// Fires once per wait; `GameResume` re-arms the guard.
		if(horseWaitSound)
		{
			inputManager.BtnForwardSpeedUp();
			inputManager.BtnForwardUp();
			guiManager.PanelHorseWait();
			horseWaitSound = false;

			audioManager.playSoundEffect(SoundEffects.WaitEffect, false);
			horseWaiting = true;
			timerHorseWait.UnPauseTimer();
			// Power drops to 0 both in the scene and in the saved record, so a restart during the
			// wait also starts exhausted.
			selectedHorse.GetComponent<Horse>().Power = 0;
			player = prefManager.GetPlayer();
			player.HorseLastPower[selectedHorseInt] = 0;

			guiManager._PanelHorseWait.txtItem1.text = player.PlayerTool1.Count.ToString();
			guiManager._PanelHorseWait.txtItem2.text = player.PlayerTool2.Count.ToString();

		
			prefManager.SetPlayer( player);

		}
        
    }

    public void UseTool(int toolIndex)
    {
        // Tools 1 and 2 open a confirmation if owned, and `Use` applies them later. Without an
        // item the game is saved and the market opens at page 2. Tool 3 acts at once and spends no
        // item.
        toolItem = toolIndex;
        player = prefManager.GetPlayer();
        if (toolIndex == 1)
        {
            if (player.PlayerTool1.Count > 0)
            {
                guiManager.PanelHorseWaitKullan(true);
				guiManager._PanelHorseWait.lblKullanHeader.text = GeneralSettings.languageList["ToolTitle0"].ToString();
				guiManager._PanelHorseWait.lblKullanContent.text = GeneralSettings.languageList["ToolDesc0"].ToString();
			}
			else
			{
				Pause();
				GuiManager.marketindex = 2;						 
				buttonScripts.Market();
			}
        }
        if (toolIndex == 2)
        {
            if (player.PlayerTool2.Count > 0)
            {
                guiManager.PanelHorseWaitKullan(true);
				guiManager._PanelHorseWait.lblKullanHeader.text = GeneralSettings.languageList["ToolTitle1"].ToString();
				guiManager._PanelHorseWait.lblKullanContent.text = GeneralSettings.languageList["ToolDesc1"].ToString();
			}
			else
			{
				Pause();
				
				GuiManager.marketindex = 2;						 
				buttonScripts.Market();
			}
        }
        // Sets power to `vungleRate`, 25 by default, and resumes play.
        if (toolIndex == 3)
        {
			player.HorseLastPower[selectedHorseInt] = vungleRate;
            selectedHorse.GetComponent<Horse>().Power = vungleRate;
            player.HorseWaiting = false;
            GameResume();
        }
        prefManager.SetPlayer( player);
    }

    /// <summary>
    /// Uses the player record fetched in the preceding `UseTool`, applies the stored tool's power,
    /// removes one item from the end of its list and resumes.
    /// </summary>
    public void Use()
    {
        if (toolItem == 1)
        {
            player.HorseLastPower[selectedHorseInt] = tool1Rate;
            selectedHorse.GetComponent<Horse>().Power = tool1Rate;
            player.PlayerTool1.RemoveAt(player.PlayerTool1.Count-1);
            player.HorseWaiting = false;
            GameResume();
        }
        if (toolItem == 2)
        {
            player.HorseLastPower[selectedHorseInt] = tool2Rate;
            selectedHorse.GetComponent<Horse>().Power = tool2Rate;
            player.PlayerTool2.RemoveAt(player.PlayerTool2.Count-1);
            player.HorseWaiting = false;
            GameResume();
        }
			// Saved even when `toolItem` is neither 1 nor 2, which leaves the record unchanged.
			prefManager.SetPlayer( player);
		}
    #endregion
}
