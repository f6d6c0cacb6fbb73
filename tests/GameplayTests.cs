/*
 * Drives the game's scenes through the host's frame loop and checks gameplay as a player would see
 * it. LevelTests start level 1 from the Game scene and exercise driving, signs, cargo, game over,
 * completion, resting, tools and resuming. WorldTests cover sound, the countdown label, device
 * quality, the text gradient and the scenes' animals, lamps, sails and wheel. xUnit builds a new
 * instance for each test, so EngineTest's reset runs every time and state carries only between
 * steps inside one test. The helpers at the top build the common start and then advance frames so
 * the scripts can react before anything is asserted, and anything that must survive is read back
 * with SavedPlayer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.EngineHost;

// Jobs 12 to 21: the level.
public class LevelTests : EngineTest
{
    // Level 1 with horse 0 and cart 0 owned, started from horse selection.
    static GameManager StartLevel(Action<Player> setup = null)
    {
        // The player is read, given horse 0, cart 0 and the caller's extras, and saved before
        // PlayLevel and GameStart run, so whatever the level reads from the saved player already
        // includes these changes.
        Load("Game");
        Player p = SavedPlayer();
        p.PlayerHorses.Add(0);
        p.PlayerCarts.Add(0);
        if (setup != null)
            setup(p);
        Manager<PrefManager>().SetPlayer(p);
        Manager<LevelManager>().PlayLevel("1");
        Manager<GameManager>().GameStart();
        // One frame after GameStart lets the scene's scripts run once on the new horse and cart
        // before any assertion.
        Frame();
        return Manager<GameManager>();
    }

    static GameObject Cart()
    {
        // The spawned cart is the clone of cart 0. Find gives null once it has been destroyed,
        // which the game-over tests rely on.
        return GameObject.Find("Cart0(Clone)");
    }

    static void LoadCargo(int count)
    {
        // The level's pieces are named Cargo1, Cargo2 and so on, so a count of 2 puts the first
        // two on the cart. The frame after lets the HUD show the new count.
        for (int i = 1; i <= count; i++)
            Trigger(GameObject.Find("Cargo" + i), Cart(), "Enter");
        Frame();
    }

    static Horse Rest(GameManager game)
    {
        // Setting power to exactly 0 and running one frame puts the horse into its rest without
        // driving it there.
        Horse horse = game.selectedHorse.GetComponent<Horse>();
        horse.Power = 0;
        Frame();
        return horse;
    }

    static void Reenter()
    {
        // Levels() and half a second of frames stand for coming back through the level list, which
        // rebuilds a saved, resumable level.
        Manager<ButtonScripts>().Levels();
        Run(0.5f);
    }

    static AudioSource Playing(AudioClip clip)
    {
        // Array.Find gives null when no camera source is playing the clip, so NotNull on the
        // result checks that the sound is really on.
        return Array.Find(Camera.main.GetComponents<AudioSource>(), a => a.isPlaying && a.clip == clip);
    }

    // Job 12: GameStart poses the horse, spawns and hitches the cart, and starts the level.
    [Fact]
    public void StartALevel()
    {
        GameManager game = StartLevel();
        GuiManager gui = Manager<GuiManager>();
        GameObject horse = GameObject.Find("Horse0(Clone)");
        GameObject cart = Cart();
        // The horse is posed at the origin facing +z. The cart's hinge is joined to the horse's
        // rigidbody, and its rope 1 starts at the horse's cargo joint 1 after exactly one
        // regeneration.
        Assert.Same(horse, game.selectedHorse);
        Assert.Equal(Vector3.zero, horse.transform.position);
        Assert.Equal(1, horse.transform.forward.z, 0.001);
        Assert.NotNull(GameObject.Find("Cargo3"));
        Assert.Same(horse.rigidbody, cart.GetComponent<HingeJoint>().connectedBody);
        List<UltimateRope> ropes = cart.GetComponent<Vagoon>().ropes;
        Assert.Same(horse.GetComponent<Horse>().cargoJointPoints[1], ropes[1].RopeStart);
        Assert.Equal(1, ropes[1].timesRegenerated);
        Assert.Equal(cart.GetComponentInChildren<LocomotionPlayer>().cameraTargets, Camera.main.GetComponent<cameraFollow>().targets);
        Assert.NotNull(GameObject.Find("ArrivalPlace1"));
        Assert.NotNull(Playing(Manager<AudioManager>().backgroundFarm));
        Assert.True(gui.panelControls.activeSelf);
        // After 2.1 s of frames the timer reads "00:02", and by then the mini map and the info
        // panel are shown too.
        Run(2.1f);
        Assert.Equal("00:02", gui._PanelUst.time.text);
        Assert.True(gui.panelMiniMap.GetComponent<NJGMap>().worldMap.isShown);
        Assert.True(gui.panelInfo.activeSelf);
        // The host's Errors list stays empty through the whole start.
        Assert.Empty(EngineHost.Errors);
    }

    // Job 13: the buttons walk, run, back and turn the horse, with the walking sound and drain.
    [Fact]
    public void DriveTheHorse()
    {
        GameManager game = StartLevel();
        InputManager input = Manager<InputManager>();
        Horse horse = game.selectedHorse.GetComponent<Horse>();
        // One second of walking moves the horse 2 units along z and drains 1 power (100 to 99).
        // The power slider follows Power exactly.
        input.BtnForwardDown();
        Run(1);
        Assert.Equal(2, horse.transform.position.z, 0.05);
        Assert.Equal(99, horse.Power, 0.05);
        Assert.Equal(horse.Power, Manager<GuiManager>()._PanelUst.SliderYorgunluk.value);
        AudioSource walking = Playing(Manager<AudioManager>().horseWalking);
        Assert.NotNull(walking);
        // Releasing the button stops the walking loop at once, with no frame in between.
        input.BtnForwardUp();
        Assert.False(walking.isPlaying);
        // A second of running adds 5 units (z 2 to 7) and drains 3 power (99 to 96).
        input.BtnForwardSpeedDown();
        Run(1);
        input.BtnForwardSpeedUp();
        Assert.Equal(7, horse.transform.position.z, 0.1);
        Assert.Equal(96, horse.Power, 0.1);
        // A second of backing and a second of turning right take z from 7 back to 5. A forward.x
        // of 0.87 is sin 60°, so the right button turned the horse about 60 degrees in its second.
        input.BtnBackwardDown();
        Run(1);
        input.BtnBackwardUp();
        input.BtnRightDown();
        Run(1);
        Assert.Equal(5, horse.transform.position.z, 0.1);
        Assert.Equal(0.87, horse.transform.forward.x, 0.01);
    }

    [Fact]
    public void KeysDriveTheHorseInEditorTest()
    {
        // With EditorTest set, held Up and LeftShift drive like the run button: one second from z
        // 0 reaches 5, the same 5 units a second.
        Scenes.EditorTest = true;
        GameManager game = StartLevel();
        Press(KeyCode.UpArrow);
        Press(KeyCode.LeftShift);
        Run(1);
        Assert.Equal(5, game.selectedHorse.transform.position.z, 0.1);
    }

    // Job 14: the camera eases behind the selected target; Backup gave it the rider's targets.
    [Fact]
    public void CameraFollowsTheSelectedTarget()
    {
        Load("Yard");
        cameraFollow follow = Camera.main.GetComponent<cameraFollow>();
        Transform camera = Camera.main.transform;
        Assert.Equal(GameObject.Find("Yard rider").GetComponent<LocomotionPlayer>().cameraTargets, follow.targets);
        // The first target sits at (-6, 3, 3). Starting from (0, 3, -8), one frame closes 10% of
        // the gap, so 0.9 of the distance is left.
        Vector3 behind = new Vector3(-6, 3, 3);
        camera.position = new Vector3(0, 3, -8);
        float gap = (behind - camera.position).magnitude;
        Frame();
        Assert.Equal(gap * 0.9f, (behind - camera.position).magnitude, 3);
        // After one change and 3 s, the camera has settled exactly on the next target's position,
        // (-3, 3, 3).
        follow.CameraChange();
        Run(3);
        Assert.Equal(new Vector3(-3, 3, 3), camera.position);
        // Two more changes bring selectedCamera back to 0, so with these targets the index wraps
        // after three.
        follow.CameraChange();
        follow.CameraChange();
        Assert.Equal(0, follow.selectedCamera);
        // Mended: without smooth rotation the camera looked at the target upside down.
        follow.smoothRotation = false;
        // With smoothRotation off, the camera turns straight to its target; up.y above 0 checks
        // that it stays upright.
        Frame();
        Assert.True(camera.up.y > 0);
    }

    [Fact]
    public void ObstacleLowersTheCameraButSignsDoNot()
    {
        Load("Yard");
        GameObject camera = Camera.main.gameObject;
        // An object tagged "Yon" is a direction sign, and touching it sets no obstacle.
        GameObject sign = new GameObject("Sign");
        sign.tag = "Yon";
        Trigger(camera, sign, "Enter");
        Assert.False(camera.GetComponent<cameraFollow>().obstacle);
        GameObject wall = new GameObject("Wall");
        // An untagged wall lowers the camera from y 3 to 0 within 3 s, and leaving the wall raises
        // it back to 3 in the same time.
        Trigger(camera, wall, "Enter");
        Run(3);
        Assert.Equal(0, camera.transform.position.y, 0.01);
        Trigger(camera, wall, "Exit");
        Run(3);
        Assert.Equal(3, camera.transform.position.y, 0.01);
    }

    // Job 15: a sign shows its arrow while the cart is in it, hidden 1 s after it leaves.
    [Fact]
    public void DirectionSigns()
    {
        StartLevel();
        PanelControls controls = Manager<GuiManager>()._PanelControls;
        string[] signs = { "YonLeft", "YonRight", "YonStraight", "YonPark" };
        Sprite[] arrows = { controls.imgLeft, controls.imgRight, controls.imgStraight, controls.imgPark };
        // Each sign entered in turn shows the arrow image with that sign's own sprite, replacing
        // the previous one.
        for (int i = 0; i < signs.Length; i++)
        {
            Trigger(Cart(), GameObject.Find(signs[i]), "Enter");
            Assert.True(controls.imgYon.gameObject.activeSelf);
            Assert.Same(arrows[i], controls.imgYon.sprite);
        }
        // After the cart leaves the park sign, the arrow is still shown at 0.9 s and gone by 1.1
        // s, which brackets the one-second hide.
        Trigger(Cart(), GameObject.Find("YonPark"), "Exit");
        Run(0.9f);
        Assert.True(controls.imgYon.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(controls.imgYon.gameObject.activeSelf);
    }

    // Job 16: the HUD counts the cargo on the cart, each piece once.
    [Fact]
    public void CargoOnTheCart()
    {
        StartLevel();
        PanelUst hud = Manager<GuiManager>()._PanelUst;
        // Cargo1 enters here and again inside LoadCargo, yet the text reads "3 / 3", so a piece
        // already on the cart is not counted twice. The text gives the total first, then the count
        // on the cart.
        Trigger(GameObject.Find("Cargo1"), Cart(), "Enter");
        LoadCargo(3);
        Assert.Equal("3 / 3", hud.txtCargoCount.text);
        Assert.Equal(3, hud.SliderCargoCount.maxValue);
        // Cargo2 leaving drops the count on the cart to 2 in both the text and the slider, while
        // the total stays 3.
        Trigger(GameObject.Find("Cargo2"), Cart(), "Exit");
        Frame();
        Assert.Equal("3 / 2", hud.txtCargoCount.text);
        Assert.Equal(2, hud.SliderCargoCount.value);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AllCargoGoneForTwoSecondsEndsTheGameUnlessOneComesBack(bool comesBack)
    {
        GameManager game = StartLevel();
        GameObject cargo = GameObject.Find("Cargo1");
        Trigger(cargo, Cart(), "Enter");
        Trigger(cargo, Cart(), "Exit");
        // The only piece has left the cart. At 1.5 s the game is still on, and by 2.1 s it has
        // ended, unless the piece came back in between.
        Run(1.5f);
        Assert.False(game.gameOver);
        if (comesBack)
            Trigger(cargo, Cart(), "Enter");
        Run(0.6f);
        Assert.Equal(!comesBack, game.gameOver);
    }

    [Theory]
    [InlineData("Horse0(Clone)", true)]
    [InlineData("Cart0(Clone)", true)]
    [InlineData("Rider", true)]
    [InlineData("Cargo1", false)]
    public void HorseCartOrRiderInWaterEndsTheGame(string name, bool ends)
    {
        GameManager game = StartLevel();
        // The horse, the cart and the rider each end the game on touching the water; a cargo piece
        // does not.
        Trigger(GameObject.Find(name), GameObject.Find("Water"), "Enter");
        Assert.Equal(ends, game.gameOver);
    }

    // Job 17: game over removes horse, cart and cargo, shows the panel and saves no resume.
    [Fact]
    public void GameOver()
    {
        GameManager game = StartLevel();
        // Pausing the application saves a resumable game, and game over must clear that flag
        // again.
        ApplicationPause(true);
        Assert.True(SavedPlayer().GameResuming);
        game.gameOver = true;
        Frame();
        // The engine's ==, which treats a destroyed object as null, is used because the game still
        // holds the reference to the destroyed horse.
        Assert.True(game.selectedHorse == null);
        Assert.Null(Cart());
        Assert.Null(GameObject.Find("Load0(Clone)"));
        Assert.True(Manager<GuiManager>().panelGameOver.activeSelf);
        Assert.NotNull(Playing(Manager<AudioManager>().gameOver));
        Assert.False(SavedPlayer().GameResuming);
    }

    [Fact]
    public void GameOverAfterComingBackRemovesTheRebuiltCargo()
    {
        StartLevel();
        LoadCargo(2);
        ApplicationPause(true);
        // Reenter rebuilds the two loaded pieces as Cargo(Clone) objects, and game over must
        // remove these as well.
        Reenter();
        Assert.Equal(2, EngineHost.Objects.FindAll(go => go.name == "Cargo(Clone)").Count);
        Manager<GameManager>().gameOver = true;
        Frame();
        Assert.Empty(EngineHost.Objects.FindAll(go => go.name == "Cargo(Clone)"));
    }

    [Fact]
    public void GameOverAfterTheLevelIsCompleteKeepsTheLevel()
    {
        GameManager game = StartLevel();
        // Reaching ArrivalPlace1 completes the level first, so a later game over leaves the cart
        // in place and keeps the completed panel shown.
        Trigger(Cart(), GameObject.Find("ArrivalPlace1"), "Enter");
        game.gameOver = true;
        Frame();
        Assert.NotNull(Cart());
        Assert.True(Manager<GuiManager>().panelLevelCompleted.activeSelf);
    }

    // Job 18: the arrival place completes the level with its score, rewards and saving.
    [Fact]
    public void LevelComplete()
    {
        GameManager game = StartLevel();
        LoadCargo(2);
        // One second of frames makes the level time "00:01". Power is set to 70 so that the saved
        // last power of horse 0 can be checked.
        Run(1);
        game.selectedHorse.GetComponent<Horse>().Power = 70;
        Trigger(Cart(), GameObject.Find("ArrivalPlace1"), "Enter");
        Frame();
        PanelLevelCompleted panel = Manager<GuiManager>()._PanelLevelCompleted;
        Assert.True(Manager<GuiManager>().panelLevelCompleted.activeSelf);
        Assert.Equal("00:01", panel.txtTime.text);
        Player saved = SavedPlayer();
        // Completing level 1 adds 2 to CompletedLevels.
        Assert.Contains(2, saved.CompletedLevels);
        // The saved coins exceed 1000 by the total points shown: 200 here, and 315 in the test
        // that holds tools 3 to 5.
        Assert.Equal(1200, saved.EarnedCoin);
        Assert.Equal(70, saved.HorseLastPower[0]);
        // The panel's buttons are still hidden 2.9 s after arrival and shown by 5.9 s.
        Run(2.9f);
        Assert.False(panel.Buttons.activeSelf);
        Run(3);
        Assert.True(panel.Buttons.activeSelf);
        // Two of three pieces delivered read as "66%": 2/3 is 66.7%, cut down rather than rounded.
        // Each delivered piece gives 100 points and the lost one -100.
        Assert.Equal("66%", panel.txtPuan.text);
        Assert.Equal("200", panel.txtCargoPoint.text);
        Assert.Equal("-100", panel.txtLostCargoPoint.text);
        Assert.Equal("200", panel.txtTotalPoint.text);
        Assert.Empty(EngineHost.Errors);
    }

    // Job 19: a horse drained to 0 rests for the rest's minutes, then goes on with power 100.
    [Fact]
    public void HorseRest()
    {
        // Two of tool 1 and one of tool 2 are held, which the rest panel shows as "2" and "1".
        GameManager game = StartLevel(p => { p.PlayerTool1.Add(1); p.PlayerTool1.Add(1); p.PlayerTool2.Add(1); });
        GuiManager gui = Manager<GuiManager>();
        Horse horse = game.selectedHorse.GetComponent<Horse>();
        // At 0.5 power, running drains 3 a second, so the horse reaches 0 well inside the half
        // second. The rest then starts, and the saved last power is 0.
        horse.Power = 0.5f;
        Manager<InputManager>().BtnForwardSpeedDown();
        Run(0.5f);
        Assert.True(gui.panelHorseWait.activeSelf);
        Assert.Equal(0, horse.Power);
        Assert.Equal(0, SavedPlayer().HorseLastPower[0]);
        // The rest shows "00:59" after half a second, so it lasts one minute. The horse is still
        // waiting at 59.5 s, and by 60.5 s the controls are back with power 100, saved as well.
        Assert.Equal("00:59", gui._PanelHorseWait.txtTime.text);
        Assert.Equal("2", gui._PanelHorseWait.txtItem1.text);
        Assert.Equal("1", gui._PanelHorseWait.txtItem2.text);
        Assert.NotNull(Playing(Manager<AudioManager>().wait));
        Run(59);
        Assert.True(gui.panelHorseWait.activeSelf);
        Run(1);
        Assert.True(gui.panelControls.activeSelf);
        Assert.Equal(100, horse.Power);
        Assert.Equal(100, SavedPlayer().HorseLastPower[0]);
    }

    // Job 20: a held tool 1 or 2 restores 25 or 60 power and is spent.
    [Theory]
    [InlineData(1, 25)]
    [InlineData(2, 60)]
    public void ToolsWhileResting(int tool, float power)
    {
        GameManager game = StartLevel(p => { p.PlayerTool1.Add(1); p.PlayerTool2.Add(1); });
        Horse horse = Rest(game);
        // UseTool opens the confirm panel and Use spends the tool: tool 1 gives 25 power and tool
        // 2 gives 60, both saved. Only the used tool's list is emptied.
        game.UseTool(tool);
        Assert.True(Manager<GuiManager>()._PanelHorseWait.panelKullan.activeSelf);
        game.Use();
        Frame();
        Assert.Equal(power, horse.Power);
        Player saved = SavedPlayer();
        Assert.Equal(power, saved.HorseLastPower[0]);
        Assert.Single(tool == 1 ? saved.PlayerTool2 : saved.PlayerTool1);
        Assert.Empty(tool == 1 ? saved.PlayerTool1 : saved.PlayerTool2);
        Assert.True(Manager<GuiManager>().panelControls.activeSelf);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void AToolWithNoneHeldSavesTheGameAndOpensTheToolsMarket(int tool)
    {
        GameManager game = StartLevel();
        Rest(game);
        // With no tool of that kind held, UseTool saves a resumable game and puts scene 4 in
        // PlayerPrefs. Half a second later the tools market is open with marketindex 2.
        game.UseTool(tool);
        Assert.True(SavedPlayer().GameResuming);
        Assert.Equal(4, PlayerPrefs.GetInt("Scene"));
        Run(0.5f);
        Assert.True(Manager<GuiManager>()._PanelMarket.panelMarketTools.activeInHierarchy);
        Assert.Equal(2, GuiManager.marketindex);
    }

    // Mended: a skipped video granted the tool as well.
    [Fact]
    public void AWatchedVideoRestoresTwentyFivePower()
    {
        GameManager game = StartLevel();
        Horse horse = Rest(game);
        // The ads stub answers within the Show call. A skipped ad leaves power at 0; only an ad
        // watched to the end restores 25 and returns to the controls.
        Advertisement.answer = ShowResult.Skipped;
        Manager<GuiManager>().PlayVungleVideo();
        Frame();
        Assert.Equal(0, horse.Power);
        Advertisement.answer = ShowResult.Finished;
        Manager<GuiManager>().PlayVungleVideo();
        Frame();
        Assert.Equal(25, horse.Power);
        Assert.True(Manager<GuiManager>().panelControls.activeSelf);
    }

    [Fact]
    public void ToolsThreeToFiveAreSpentAtAFreshStart()
    {
        // Tools 3, 4 and 5 held at a fresh start are all spent as the level starts, raising power
        // to 110.25 and showing item 5 on the HUD.
        GameManager game = StartLevel(p => { p.PlayerTool3.Add(1); p.PlayerTool4.Add(1); p.PlayerTool5.Add(1); });
        Assert.Equal(110.25, game.selectedHorse.GetComponent<Horse>().Power, 0.01);
        Player saved = SavedPlayer();
        Assert.Empty(saved.PlayerTool3);
        Assert.Empty(saved.PlayerTool4);
        Assert.Empty(saved.PlayerTool5);
        Assert.True(Manager<GuiManager>()._PanelUst.item5.gameObject.activeSelf);
        // With all three pieces delivered, the cargo points read "300 + 15": 100 per piece plus 15
        // more, for a total of 315.
        LoadCargo(3);
        Trigger(Cart(), GameObject.Find("ArrivalPlace1"), "Enter");
        Run(6);
        Assert.Equal(1315, SavedPlayer().EarnedCoin);
        Assert.Equal("300 + 15", Manager<GuiManager>()._PanelLevelCompleted.txtCargoPoint.text);
        Assert.Equal("315", Manager<GuiManager>()._PanelLevelCompleted.txtTotalPoint.text);
    }

    [Fact]
    public void ToolsThreeToFiveAreKeptWhenALevelIsResumed()
    {
        StartLevel();
        // Tools added to the saved player while a level is paused are not spent on resume: power
        // stays 100, each list keeps its tool, and usingTool5 stays false.
        ApplicationPause(true);
        Player p = SavedPlayer();
        p.PlayerTool3.Add(1);
        p.PlayerTool4.Add(1);
        p.PlayerTool5.Add(1);
        Manager<PrefManager>().SetPlayer(p);
        Reenter();
        Assert.Equal(100, Manager<GameManager>().selectedHorse.GetComponent<Horse>().Power);
        Player saved = SavedPlayer();
        Assert.Single(saved.PlayerTool3);
        Assert.Single(saved.PlayerTool4);
        Assert.Single(saved.PlayerTool5);
        Assert.False(GameManager.usingTool5);
    }

    // Job 21: leaving saves the level, and the level list then rebuilds it as it was.
    [Fact]
    public void LeaveAndComeBack()
    {
        GameManager game = StartLevel();
        LoadCargo(2);
        Manager<InputManager>().BtnForwardDown();
        Run(1);
        Manager<InputManager>().BtnForwardUp();
        // The cart is moved by hand to (1, 0, -1), so the rebuilt cart can only be there if its
        // position was saved.
        Cart().transform.position = new Vector3(1, 0, -1);
        Vector3 horseAt = game.selectedHorse.transform.position;
        float power = game.selectedHorse.GetComponent<Horse>().Power;
        Vector3 cargoAt = GameObject.Find("Cargo2").transform.position;
        // Pausing and unpausing before Reenter saves the level. The horse, its power, the cart and
        // both pieces come back where they were, with the second clone at Cargo2's place.
        ApplicationPause(true);
        ApplicationPause(false);
        Reenter();
        game = Manager<GameManager>();
        Assert.Equal(horseAt, game.selectedHorse.transform.position);
        Assert.Equal(power, game.selectedHorse.GetComponent<Horse>().Power);
        Assert.Equal(new Vector3(1, 0, -1), Cart().transform.position);
        List<GameObject> cargos = EngineHost.Objects.FindAll(go => go.name == "Cargo(Clone)");
        Assert.Equal(2, cargos.Count);
        Assert.Equal(cargoAt, cargos[1].transform.position);
        Assert.True(Manager<GuiManager>().panelControls.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    // Mended (job 21): Resume took the time away off as whole seconds and again as minutes, so
    // 90 s away from 4:00 left 1:30 instead of 2:30.
    [Fact]
    public void ResumeTakesTheTimeAwayOffTheRestOnce()
    {
        GameManager game = StartLevel();
        // Five rest minutes are saved as y = 5 in HorseLastFatigueTime. The test then rewrites
        // them to 4:00, saved 90 s ago.
        Manager<TimerHorseWait>().minutes = 5;
        Rest(game);
        ApplicationPause(true);
        Player p = SavedPlayer();
        Assert.True(p.HorseWaiting);
        Assert.Equal(5, p.HorseLastFatigueTime.y);
        p.HorseLastFatigueTime = new Vector3(0, 4, 0);
        p.HorseLastFatigueSaveTime = DateTime.Now.AddSeconds(-90);
        Manager<PrefManager>().SetPlayer(p);
        // Unpausing takes the 90 s off once, so 4:00 minus 1:30 leaves "02:30", and the panel is
        // still shown on the next frame.
        ApplicationPause(false);
        Assert.Equal("02:30", Manager<TimerHorseWait>().GetTime());
        Frame();
        Assert.True(Manager<GuiManager>().panelHorseWait.activeSelf);
        // Mended: a rest that then ran out left the saved waiting flag set.
        Run(151);
        Assert.False(SavedPlayer().HorseWaiting);
    }

    [Fact]
    public void ARestThatEndedWhileAwayEndsOnResume()
    {
        GameManager game = StartLevel();
        Horse horse = Rest(game);
        ApplicationPause(true);
        Player p = SavedPlayer();
        // Backdating the save by 2 minutes outruns the one-minute rest. Unpausing then ends it:
        // power is 100 and saved, the waiting flag is cleared, and the controls are back.
        p.HorseLastFatigueSaveTime = DateTime.Now.AddMinutes(-2);
        Manager<PrefManager>().SetPlayer(p);
        ApplicationPause(false);
        Frame();
        Assert.Equal(100, horse.Power);
        Assert.False(SavedPlayer().HorseWaiting);
        Assert.Equal(100, SavedPlayer().HorseLastPower[0]);
        Assert.True(Manager<GuiManager>().panelControls.activeSelf);
    }
}

// Jobs 26 to 30: sound, countdown, device, gradient and the world's life.
public class WorldTests : EngineTest
{
    // Job 26: background sounds share a source, effects alternate, walking has its own volume.
    [Fact]
    public void Sound()
    {
        Load("Game");
        AudioManager audio = Manager<AudioManager>();
        AudioSource[] sources = Camera.main.GetComponents<AudioSource>();
        // Source 0 plays the background music, and playBackgroundFarm swaps the clip on that same
        // source and loops it.
        Assert.Same(audio.backgroundMusic, sources[0].clip);
        Assert.True(sources[0].isPlaying);
        audio.playBackgroundFarm(true);
        Assert.Same(audio.backgroundFarm, sources[0].clip);
        Assert.True(sources[0].isPlaying && sources[0].loop);
        // Effects go to sources 1 and 2 in turn. Walking goes to 1, at volume 0.6 and looped; the
        // coin goes to 2 at 0.8; and the next effect, game over, goes back to 1.
        audio.playSoundEffect(SoundEffects.HorseWalkingEffect, true);
        audio.playSoundEffect(SoundEffects.CoinBuyEffect);
        Assert.Same(audio.horseWalking, sources[1].clip);
        Assert.Equal(0.6f, sources[1].volume);
        Assert.True(sources[1].loop);
        Assert.Same(audio.coinBuy, sources[2].clip);
        Assert.Equal(0.8f, sources[2].volume);
        // stopSoundWalking stops only the walking source; the coin on source 2 still plays.
        audio.stopSoundWalking();
        Assert.False(sources[1].isPlaying);
        Assert.True(sources[2].isPlaying);
        audio.playSoundEffect(SoundEffects.GameOverSoundEffect);
        Assert.Same(audio.gameOver, sources[1].clip);
        Assert.Equal(0.8f, sources[1].volume);
    }

    // Job 27: the label counts down from 3 minutes in minutes:seconds:hundredths.
    [Fact]
    public void Countdown()
    {
        Load("Game");
        UILabel label = GameObject.Find("LblTime").GetComponent<UILabel>();
        // Neither minutes nor seconds are padded, while the hundredths always take two digits.
        // After loading the label reads 2:59:97, and one second later 2:58:97.
        Assert.Equal("2:59:97", label.text);
        Run(1);
        Assert.Equal("2:58:97", label.text);
        // 180 more seconds go past the three minutes, and the label stays at "0:0:00" rather than
        // going below zero.
        Run(180, 0.1f);
        Assert.Equal("0:0:00", label.text);
    }

    // Job 28: a device at any one limit gets quality 0 and no colour effect.
    [Theory]
    [InlineData(1024, 8, 1024)]
    [InlineData(4096, 2, 1024)]
    [InlineData(4096, 8, 180)]
    public void LowQualityOnWeakDevices(int memory, int cores, int graphics)
    {
        // Each row is weak on exactly one measure. With 1025, 3 and 181 in
        // StrongDeviceIsLeftAlone, they show that 1024 memory, 2 cores or 180 graphics memory
        // already count as weak, and one more does not.
        EngineHost.systemMemorySize = memory;
        EngineHost.processorCount = cores;
        EngineHost.graphicsMemorySize = graphics;
        Load("Game");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.False(Camera.main.GetComponent<AmplifyColorEffect>().enabled);
    }

    [Fact]
    public void StrongDeviceIsLeftAlone()
    {
        EngineHost.systemMemorySize = 1025;
        EngineHost.processorCount = 3;
        EngineHost.graphicsMemorySize = 181;
        // The quality level is read before Load, so the test checks that loading a strong device's
        // scene leaves it unchanged.
        int quality = QualitySettings.GetQualityLevel();
        Load("Game");
        Assert.Equal(quality, QualitySettings.GetQualityLevel());
        Assert.True(Camera.main.GetComponent<AmplifyColorEffect>().enabled);
    }

    // Job 29: each vertex is coloured from bottom (black) to top (white) by its height.
    [Fact]
    public void TextGradient()
    {
        Load("Game");
        Gradient gradient = GameObject.Find("Title").GetComponent<Gradient>();
        List<UIVertex> vertices = new List<UIVertex>();
        // Heights run from -10 to 30, so 10 is halfway. Its green is 255 × 0.5 = 127.5, cut to
        // 127; the lowest vertex gets 0 and the highest 255.
        foreach (float y in new[] { 10f, -10f, 30f })
            vertices.Add(new UIVertex { position = new Vector3(0, y, 0) });
        gradient.ModifyVertices(vertices);
        Assert.Equal(new byte[] { 127, 0, 255 }, vertices.ConvertAll(v => v.color.g).ToArray());
        // A disabled gradient leaves the vertices as they are, so the blank vertex keeps its
        // default colour.
        gradient.enabled = false;
        vertices[0] = new UIVertex();
        gradient.ModifyVertices(vertices);
        Assert.Equal(0, vertices[0].color.g);
    }

    // Job 30: a cow taken far from home walks back, then wanders, walking and eating in turn.
    [Fact]
    public void AnimalsWanderNearHome()
    {
        Load("Game");
        GameObject cow = GameObject.Find("Cow");
        Vector3 home = cow.transform.position;
        // The cow starts 15 units from home. Over 3000 frames it must come within 1.1 of home and
        // switch from walking to eating between 5 and 20 times.
        cow.transform.position = home + new Vector3(15, 0, 0);
        float nearest = 15;
        int meals = 0;
        for (int i = 0; i < 3000; i++)
        {
            // The animation playing before each frame is kept, so that a change from walk to eat
            // counts as one meal.
            string last = cow.animation.playing;
            Frame();
            meals += last == "walk" && cow.animation.playing == "eat" ? 1 : 0;
            nearest = Math.Min(nearest, (home - cow.transform.position).magnitude);
        }
        Assert.True(nearest < 1.1f);
        Assert.InRange(meals, 5, 20);
        Assert.Equal(2, cow.animation["walk"].speed);
    }

    // Job 30: the dog runs after the rider and stops near him.
    [Fact]
    public void DogFollowsTheRider()
    {
        Load("Yard");
        GameObject dog = GameObject.Find("Dog");
        Transform rider = GameObject.Find("Yard rider").transform;
        // With the rider far off, the dog runs at speed 6. After 10 s it stands 4 to 5 units from
        // him with speed 0.
        rider.position = new Vector3(-20, 0, 26);
        Frame();
        Assert.Equal(6, dog.GetComponent<Animator>().GetFloat("Speed"));
        Run(10);
        Assert.InRange((rider.position - dog.transform.position).magnitude, 4, 5);
        Assert.Equal(0, dog.GetComponent<Animator>().GetFloat("Speed"));
        // Mended: once the rider had been over 30 units away, the dog never followed again.
        rider.position = dog.transform.position + new Vector3(40, 0, 0);
        Run(1);
        Assert.Equal(0, dog.GetComponent<Animator>().GetFloat("Speed"));
        rider.position = dog.transform.position + new Vector3(20, 0, 0);
        Run(10);
        Assert.InRange((rider.position - dog.transform.position).magnitude, 4, 5);
    }

    // Job 30: street lamps go on at night, flicker, stay so at dusk, and go off by day.
    [Fact]
    public void StreetLampsFollowTheDay()
    {
        Load("Game");
        List<GameObject> lamps = EngineHost.Objects.FindAll(go => go.name == "Point light");
        DayNight day = GameObject.Find("Sun").GetComponent<DayNight>();
        // The test sets timeOfDay itself after zeroing dayLength and gives each setting at least
        // 2.5 s. At 0 every lamp is lit, below full intensity while it flickers; 0.274 keeps them
        // on, and 0.5 turns them all off.
        day.dayLength = 0;
        Run(2.5f);
        Assert.DoesNotContain(lamps, l => l.light.enabled);
        day.timeOfDay = 0;
        Run(2.5f);
        Assert.All(lamps, l => Assert.True(l.light.enabled));
        Assert.InRange(lamps[0].light.intensity, 0.2f, 0.99f);
        day.timeOfDay = 0.274f;
        Run(2.5f);
        Assert.All(lamps, l => Assert.True(l.light.enabled));
        day.timeOfDay = 0.5f;
        Run(4.5f);
        Assert.DoesNotContain(lamps, l => l.light.enabled);
    }

    // Job 30: the sails spin at 30 degrees a second; the wheel sits on its contact point and turns.
    [Fact]
    public void SailsSpinAndWheelTurnsOnItsContactPoint()
    {
        Load("Game");
        Run(0.5f);
        // Thirty degrees a second over 0.52 s is 15.6°, so the forward of the sails tips down by
        // the sine of that angle.
        Assert.Equal(-Math.Sin(15.6 * Math.PI / 180), GameObject.Find("Windmill sails").transform.forward.y, 0.001);
        Transform wheel = GameObject.Find("Wheel").transform;
        // The wheel starts at (8, 0.5, 0) with no z in its forward. Moving its collider to y 5
        // puts the wheel at 4.9, 0.1 below that point, within one frame.
        Assert.Equal(new Vector3(8, 0.5f, 0), wheel.position);
        Assert.Equal(0, wheel.forward.z, 0.01);
        GameObject.Find("Wheel collider").transform.position = new Vector3(8, 5, 0);
        Frame();
        Assert.Equal(new Vector3(8, 4.9f, 0), wheel.position);
    }
}
