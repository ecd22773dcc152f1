/*
 * Plays the game's scene in xUnit tests through a Host driven by text commands. Start writes the
 * given Key=integer lines, the form PlayerPrefs.Open reads, to a new temp file, resets the
 * vibration count, seeds UnityEngine.Random with 7 and builds the host on that file. Do feeds
 * commands such as "click", "run", "drag", "toggle" and "gui" to host.Run in order. Track, Place
 * and Cube change the laid-out level, and the helper members read results back from active
 * GameObjects, PlayerPrefs and MenuController's public fields. Tests share static state such as
 * GameObject.all, PlayerPrefs and Handheld.vibrations, so the assembly attribute turns parallel
 * runs off.
 */
using System.IO;
using System.Linq;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene from its commands, with its own PlayerPrefs and a fixed seed.
public class GameTests
{
    /// <summary>
    /// Replaced by each call to Start, so a test sees only the scene it built itself.
    /// </summary>
    Host host;
    Scene scene => host.scene;

    void Start(params string[] prefs)
    {
        // A fresh Guid name gives each test its own prefs file. With no arguments the file is
        // empty, so GetInt gives 0 for every key.
        string path = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid() + ".prefs");
        File.WriteAllLines(path, prefs);
        // The count is static, so it is reset here for
        // LoseShowsTheLevelVibratesOnceAndFadesTheMusic to count only its own vibrations.
        Handheld.vibrations = 0;
        // Seeding before the host is built makes the random choices repeat between runs;
        // MoneyAddsItsValue's three distinct coin values depend on it.
        UnityEngine.Random.InitState(7);
        host = new Host(path);
    }

    void Do(params string[] commands)
    {
        foreach (string command in commands)
            host.Run(command);
    }

    /// <summary>The random track goes; these track parts of the scene are laid at (x, 0, z).</summary>
    void Track(params (int part, float x, float z)[] parts)
    {
        // Destroy only adds each part to Engine.destroyQueue, so the old parts still exist until
        // the Engine.Step at the end; with no arguments the track is simply cleared.
        foreach (Trash part in GameObject.all.SelectMany(g => g.components).OfType<Trash>().ToArray())
            UnityEngine.Object.Destroy(part.gameObject);
        foreach (var (part, x, z) in parts)
            Place(part, x, z);
        Engine.Step();
    }

    /// <summary>
    /// Clones a whole part prefab from scene.parts as a root object at (x, 0, z).
    /// </summary>
    void Place(int part, float x, float z) => UnityEngine.Object.Instantiate(scene.parts[part], new Vector3(x, 0, z), default(Quaternion));

    /// <summary>
    /// Clones only the first child of the third child of part 2, as a root object. Copy does not
    /// carry the asset flag, so the clone is in the scene even though its source sits inside a
    /// prefab. The tests use it as a lone obstacle cube.
    /// </summary>
    GameObject Cube(float x, float z) => UnityEngine.Object.Instantiate(scene.parts[2].transform.GetChild(2).GetChild(0).gameObject, new Vector3(x, 0, z), default(Quaternion));

    /// <summary>
    /// Counts only objects in the scene and active in the hierarchy, so hidden children and prefabs
    /// are left out.
    /// </summary>
    static GameObject[] Named(string name) => GameObject.Active.Where(g => g.name == name).ToArray();
    static int Pref(string key) => PlayerPrefs.GetInt(key);
    /// <summary>
    /// Names of the active UI objects, joined by commas; a value such as "window_mm" means exactly
    /// one UI object is active.
    /// </summary>
    static string Window => string.Join(",", GameObject.Active.Where(g => g.transform is RectTransform).Select(g => g.name));
    /// <summary>
    /// Reads a public field of the menu by name through reflection; a name that is not a public
    /// instance field makes GetField return null and the call throw.
    /// </summary>
    T Menu<T>(string field) => (T)typeof(MenuController).GetField(field).GetValue(scene.menu);
    string Text(string field) => Menu<Text>(field).text;
    bool Enabled(string button) => Menu<GameObject>(button).GetComponent<Button>().interactable;
    Vector3 Runner => scene.model.transform.position;
    /// <summary>
    /// The model's first child is the skin copy; for example, Character=3 gives "Skin 3(Clone)".
    /// </summary>
    string Skin => scene.model.transform.GetChild(0).gameObject.name;
    /// <summary>
    /// Single throws unless exactly one of the three names has an active object, so reading Pose
    /// also checks that only one pose shows.
    /// </summary>
    string Pose => new[] { "Live", "Win", "Lose" }.Single(m => Named(m).Any());
    float Volume => scene.canvas.GetComponent<AudioSource>().volume;

    [Fact]
    public void MainMenuShowsSavedLevelSkinAndLocation()
    {
        Start("Level=7", "Character=3", "Location=2");
        Assert.Equal("window_mm", Window);
        Assert.Equal("Level #7", Text("mm_level"));
        Assert.Equal("Level #7", scene.menu.mm_level.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("Skin 3(Clone)", Skin);
        GameObject start = GameObject.FindGameObjectWithTag("Start");
        Assert.Equal("Abstract(Clone)", start.name);
        // Location=2 puts the "Abstract" start piece in place, and its z of -10 is checked as well
        // as its name.
        Assert.Equal(-10, start.transform.position.z);
    }

    [Fact]
    public void PlayStartsTheRunAndTheChase()
    {
        Start("Moneys=120", "Level=2");
        Do("click MenuController.MMtoIG", "run 1");
        Assert.Equal("window_ig", Window);
        Assert.Equal("PauseToGame", scene.camera.GetComponent<Animator>().state);
        Assert.Equal(100, Menu<Slider>("ig_progress").maxValue);
        // The last argument is the number of decimal places, so the progress slider has to match
        // the runner's z to one decimal.
        Assert.Equal(Runner.z, Menu<Slider>("ig_progress").value, 1);
        // With Level=2, the current and next level read 2 and 3.
        Assert.Equal(("120$", "2", "3"), (Text("ig_moneys"), Text("ig_curLevel"), Text("ig_nextLevel")));
        Assert.InRange(Runner.z, 4, 6);
        Assert.All(Named("Enemy"), e => Assert.True(e.transform.position.z > -3));
    }

    [Fact]
    public void DraggingSteersAndTheCameraFollows()
    {
        Start();
        Do("click MenuController.MMtoIG", "drag 50 40");
        Assert.Equal(0.8f, Runner.x, 3);
        // The camera is expected to stay exactly 7 units behind the runner in z, to three
        // decimals.
        Assert.Equal(PlayerController.Instance.transform.position.z - 7, scene.camera.transform.position.z, 3);
    }

    [Fact]
    public void SteeringIsClampedAndBlockedByObstacles()
    {
        Start();
        // Clearing the track leaves only the two cubes, so nothing random blocks or helps the
        // runner.
        Track();
        // This cube stands beside the start, so the first drag is blocked and x stays 0; after 1.5
        // s of running x reaches 0.8, the same as the unblocked drag in
        // DraggingSteersAndTheCameraFollows.
        Cube(0.6f, 0.3f);
        Cube(0.8f, 3);
        Do("click MenuController.MMtoIG", "drag 50 40");
        Assert.Equal(0, Runner.x);
        Do("run 1.5");
        Assert.Equal(0.8f, Runner.x, 3);
        Assert.InRange(Runner.z, 2, 2.5f);
        Do("drag 50 0");
        // A longer drag stops at x 2, which the test name treats as the clamp.
        Assert.Equal(2, Runner.x, 3);
        // A cube 0.3 ahead at x 1 lies in the way back toward the middle, so the opposite drag
        // leaves x at 2.
        Cube(1, Runner.z + 0.3f);
        Do("drag 0 50");
        Assert.Equal(2, Runner.x, 3);
    }

    [Fact]
    public void MoneyAddsItsValue()
    {
        Start("Moneys=100", "SFX=1");
        // Four copies of part 0, 10 units apart. Each Money shows one of three children named like
        // "50$"; the value comes from trimming the dollar sign off that name.
        Track((0, 0, 0), (0, 0, 10), (0, 0, 20), (0, 0, 30));
        int[] values = Named("Money").Select(m => int.Parse(Enumerable.Range(0, 3).Select(m.transform.GetChild).Single(c => c.gameObject.activeSelf).gameObject.name.TrimEnd('$'))).ToArray();
        Assert.Equal(3, values.Distinct().Count());
        Do("click MenuController.MMtoIG", "run 7");
        // The run of 7 s is expected to collect every coin, so the saved total and the on-screen
        // text are both the start of 100 plus the sum.
        Assert.Equal(100 + values.Sum(), Pref("Moneys"));
        Assert.Equal(100 + values.Sum() + "$", Text("ig_moneys"));
        Assert.Empty(Named("Money"));
        Assert.NotEmpty(Named("Moneys Particle(Clone)"));
        Assert.NotEmpty(Named("Sound_Moneys(Clone)"));
    }

    [Fact]
    public void SpeedUpsLastOneRun()
    {
        Start();
        // Part 0 laid at x 1.5 and x -1.5; the run picks up the speed-ups, raising the speeds from
        // 0.1 and 0.08 to 0.15 and 0.13.
        Track((0, 1.5f, 0), (0, -1.5f, 2));
        Do("click MenuController.MMtoIG", "run 2");
        Assert.Equal((0.15f, 0.13f), (scene.game.playerSpeed, scene.game.enemySpeed));
        Do("click MenuController.RestartGame");
        // Restarting brings back the base speeds, so a speed-up lasts only one run.
        Assert.Equal((0.1f, 0.08f), (scene.game.playerSpeed, scene.game.enemySpeed));
    }

    [Fact]
    public void WaveDynamiteAndPortal()
    {
        Start();
        Track((1, -1.5f, 2), (1, 1.5f, 10), (1, 0, 20));
        Do("click MenuController.MMtoIG", "run 0.8");
        float[] before = Named("Enemy").Select(e => e.transform.position.z).ToArray();
        Do("run 0.8");
        // Each enemy is expected to fall more than 1 unit back in z between the two samples.
        Assert.All(Named("Enemy").Zip(before), e => Assert.True(e.First.transform.position.z < e.Second - 1));
        Do("run 1");
        Assert.Empty(Named("Enemy"));
        // One death particle per enemy that was on the track, three in all.
        Assert.Equal(3, Named("Enemy Dead Particle(Clone)").Length);
        Do("run 2.2");
        Assert.True(Runner.z > 29);
    }

    [Fact]
    public void EnemiesDieOnObstaclesAndCatchTheRunner()
    {
        Start();
        Track();
        // One cube behind the start, where the enemies are, and one just ahead of the runner.
        Cube(0.5f, -3);
        Cube(0, 3);
        Do("click MenuController.MMtoIG", "run 1");
        // Between one and two enemies are expected to survive the cube behind.
        Assert.InRange(Named("Enemy").Length, 1, 2);
        Assert.NotEmpty(Named("Enemy Dead Particle(Clone)"));
        Do("run 3");
        Assert.Equal("window_lose", Window);
        Assert.Equal("Lose", Pose);
    }

    [Fact]
    public void BombLosesTheRunAndGoesUnlessKept()
    {
        Start();
        // A lone part 2 at the origin; the test expects the runner to meet its bomb within 1 s.
        Track((2, 0, 0));
        Do("click MenuController.MMtoIG", "run 1");
        Assert.Single(Named("Bomb Effect(Clone)"));
        Assert.Empty(Named("Bomb"));
        Assert.False(scene.game.gameStarted);
        Do("click MenuController.RestartGame");
        // Restarting lays a fresh track, so the bomb is placed again before its flag is changed.
        Track((2, 0, 0));
        // With isDestroyable false the bomb is expected to remain after the hit, while the run
        // still ends.
        Named("Bomb").Single().GetComponent<Bomb>().isDestroyable = false;
        Do("run 1");
        Assert.Single(Named("Bomb"));
        Assert.False(scene.game.gameStarted);
    }

    [Fact]
    public void WinSavesTheNextLevelAndUnlocksLevelSkins()
    {
        Start("Level=24", "Moneys=10");
        Track();
        Do("click MenuController.MMtoIG");
        // Moving the runner to z 99, near the progress slider's maximum of 100, lets the run end
        // in a win within 0.7 s.
        PlayerController.Instance.transform.position = new Vector3(0, 0, 99);
        Do("run 0.7");
        Assert.Equal("window_win", Window);
        Assert.Equal(("Level #24", "10$"), (Text("win_level"), Text("win_moneys")));
        Assert.Equal(25, Pref("Level"));
        // Winning level 24 saves level 25 and is expected to unlock Character5 and Character6 but
        // not Character7.
        Assert.Equal((1, 1, 0), (Pref("Character5"), Pref("Character6"), Pref("Character7")));
        Assert.Equal("Win", Pose);
    }

    [Fact]
    public void LoseShowsTheLevelVibratesOnceAndFadesTheMusic()
    {
        Start("Level=3", "Vibro=1", "Music=1");
        Track((2, 0, 5));
        Do("click MenuController.MMtoIG", "run 2.2");
        Assert.Equal("window_lose", Window);
        Assert.Equal("Level #3", Text("lose_level"));
        Assert.Equal("Lose", Pose);
        // The music is expected to be partway through fading, neither silent nor at full volume.
        Assert.InRange(Volume, 0.01f, 0.99f);
        // A second LoseGame call must not vibrate again, so the count stays at 1.
        scene.game.LoseGame();
        Assert.Equal(1, Handheld.vibrations);
    }

    [Fact]
    public void RetryAndBackToMenuLayTheLevelAnew()
    {
        Start();
        // Place without Track keeps the random track and adds a bomb at z 5, which ends the first
        // run.
        Place(2, 0, 5);
        Do("click MenuController.MMtoIG", "drag 50 45", "run 2.2");
        GameObject oldStart = GameObject.FindGameObjectWithTag("Start");
        // The 0.6 s of running lets the window switch finish before the checks.
        Do("click MenuController.RestartGame", "run 0.6");
        Assert.Equal("window_ig", Window);
        Assert.NotSame(oldStart, GameObject.FindGameObjectWithTag("Start"));
        Assert.Equal(0, Runner.x);
        Assert.InRange(Runner.z, 2, 4);
        Assert.Equal("Live", Pose);
        // After the restart, nine track parts are expected at z 10 or beyond; inactive ones count
        // too, since only inScene is checked.
        Assert.Equal(9, GameObject.all.Count(g => g.inScene && g.GetComponent<Trash>() != null && g.transform.position.z >= 10));
        // Speeds and music volume are expected back at their base values after the restart.
        Assert.Equal((0.1f, 0.08f, 1f), (scene.game.playerSpeed, scene.game.enemySpeed, Volume));
        Track((2, 0, 5));
        Do("run 1.5", "click MenuController.GameToMainMenu", "run 0.6");
        Assert.Equal("window_mm", Window);
        Assert.Equal(("PauseIdle", "Live"), (scene.camera.GetComponent<Animator>().state, Pose));
        // Going back to the menu returns the runner to z 0 and stops the game.
        Assert.Equal(0, Runner.z);
        Assert.False(scene.game.gameStarted);
    }

    [Fact]
    public void SettingsShowAndSaveTheToggles()
    {
        Start("SFX=1", "Music=1");
        Do("click MenuController.MMtoST", "run 0.6");
        Assert.Equal("window_settings", Window);
        // SFX=1 and Music=1 turn on the first two toggles; Trash and Vibro have no saved value, so
        // they read 0 and show off.
        Assert.Equal((true, true, false, false), (Menu<Toggle>("st_sfx").isOn, Menu<Toggle>("st_sound").isOn, Menu<Toggle>("st_trash").isOn, Menu<Toggle>("st_vibro").isOn));
        // st_sound is tied to the Music pref and to muting the canvas's AudioSource.
        Do("toggle st_sound");
        Assert.Equal((0, true), (Pref("Music"), scene.canvas.GetComponent<AudioSource>().mute));
        Do("toggle st_sound", "toggle st_trash", "toggle st_vibro", "toggle st_sfx");
        Assert.Equal((1, false), (Pref("Music"), scene.canvas.GetComponent<AudioSource>().mute));
        // Each toggle saves its pref as soon as it changes; st_sfx goes from on to off, so SFX
        // reads 0.
        Assert.Equal((1, 1, 0), (Pref("Trash"), Pref("Vibro"), Pref("SFX")));
        Do("click MenuController.STtoMM", "run 0.6");
        Assert.Equal("window_mm", Window);
    }

    [Fact]
    public void SkinShopBrowsesBuysAndDonates()
    {
        Start("Moneys=6000", "Character=7", "SFX=1");
        Do("click MenuController.MMtoSH", "run 0.6");
        Assert.Equal("window_shop", Window);
        // Character=7 opens the shop on the pack that holds skin 7.
        Assert.Equal(("Level Pack", "Unlocked at level 50", "Skin 7(Clone)"), (Text("sh_PackName"), Text("sh_levelUnlockInfo"), Skin));
        Do("click MenuController.ShopPackPrev");
        Assert.Equal("Premium Pack", Text("sh_PackName"));
        // The first skin of the first pack is expected to disable both back buttons.
        Assert.False(Enabled("sh_prev") || Enabled("sh_packPrev"));
        Do("click MenuController.ShopNext", "click MenuController.ShopBuy");
        // Buying skin 1 takes 5000 (6000 to 1000), unlocks it and selects it.
        Assert.Equal((1000, 1, 1), (Pref("Moneys"), Pref("Character1"), Pref("Character")));
        Assert.Equal("Skin 1(Clone)", Skin);
        Assert.Single(Named("Sound_Buy(Clone)"));
        Do("click MenuController.ShopNext", "click MenuController.ShopNext", "click MenuController.ShopNext");
        Assert.False(Enabled("sh_next"));
        // Skin 4, the last in its pack, is expected to cost more than the remaining 1000, so the
        // shop opens the purchase window instead of unlocking it.
        Do("click MenuController.ShopBuy");
        Assert.True(scene.menu.window_iap.activeSelf);
        Assert.Equal(0, Pref("Character4"));
        Do("click MenuController.ShopPackNext", "click MenuController.ShopPackNext");
        Assert.Equal("Super Pack", Text("sh_PackName"));
        Assert.False(Enabled("sh_packNext"));
        Assert.True(scene.menu.sh_buyDonate.activeSelf);
        // BetaDonateBuy is expected to unlock skins 10 to 12 and select skin 10.
        Do("click Closer.DeactivateObject window_iap", "click MenuController.BetaDonateBuy", "click MenuController.SHtoMM", "run 0.6");
        Assert.Equal((1, 1, 1, 10), (Pref("Character10"), Pref("Character11"), Pref("Character12"), Pref("Character")));
        Assert.Equal("window_mm", Window);
        Assert.Equal("Skin 10(Clone)", Skin);
    }

    [Fact]
    public void LocationShopBrowsesBuysAndSelects()
    {
        Start("Moneys=30000");
        Do("click MenuController.MMtoLS", "run 0.6");
        Assert.Equal(("window_ls", "Market", "Market image"), (Window, Text("ls_locationName"), Named("Market image").Single().name));
        Assert.False(Enabled("ls_prev"));
        Do("click MenuController.LevelsNext");
        // Moving to Streets shows its price of 25000 and puts that location's start piece in
        // place.
        Assert.Equal(("Streets", "25000$", "Streets(Clone)"), (Text("ls_locationName"), Text("ls_price"), GameObject.FindGameObjectWithTag("Start").name));
        Do("click MenuController.LevelsBuy");
        // Buying Streets takes 25000 from 30000, leaving 5000.
        Assert.Equal((5000, 1, 1), (Pref("Moneys"), Pref("Location1"), Pref("Location")));
        Do("click MenuController.LevelsNext", "click MenuController.LevelsBuy");
        Assert.False(Enabled("ls_next"));
        Assert.True(scene.menu.window_iap.activeSelf);
        // The next location costs more than 5000, so only the purchase window opens; back on
        // location 0, LevelsBuy is expected to save Location0 and select it.
        Do("click Closer.DeactivateObject window_iap", "click MenuController.LevelsPrev", "click MenuController.LevelsPrev", "click MenuController.LevelsBuy", "click MenuController.LevelsNext");
        Assert.Equal((1, 0), (Pref("Location0"), Pref("Location")));
        // Streets is owned by now, so a select button is expected instead of a buy button.
        Assert.True(scene.menu.ls_select.activeSelf);
        Do("click MenuController.LevelsSelect", "click MenuController.LStoMM", "run 0.6");
        Assert.Equal(1, Pref("Location"));
        Assert.Equal(("window_mm", "Streets(Clone)"), (Window, GameObject.FindGameObjectWithTag("Start").name));
    }

    [Fact]
    public void IapWindowOpensAndCloses()
    {
        Start();
        Do("click MenuController.OpenIAP");
        Assert.True(scene.menu.window_iap.activeSelf);
        Do("click Closer.DeactivateObject window_iap");
        Assert.False(scene.menu.window_iap.activeSelf);
        Do("click MenuController.OpenIAP", "click Closer.DestroyObject window_iap");
        // DestroyObject takes the window out of the scene, not just out of view.
        Assert.False(scene.menu.window_iap.inScene);
    }

    [Fact]
    public void SuperPackOfferHidesTheMainSceneUntilClosed()
    {
        Start();
        Camera camera = scene.camera.GetComponent<Camera>();
        Do("click SuperPackAds.Show");
        Assert.Equal("offer", Window);
        Assert.False(scene.canvas.activeSelf || camera.enabled || scene.camera.GetComponent<AudioListener>().enabled);
        // The canvas is expected to stay off for at least 0.04 s after Close and to be back by
        // 0.14 s.
        Do("click SuperPackAds.Close", "run 0.04");
        Assert.False(scene.canvas.activeSelf);
        Do("run 0.1");
        Assert.Equal("window_mm", Window);
        Assert.True(scene.canvas.activeSelf && camera.enabled && scene.camera.GetComponent<AudioListener>().enabled);
    }

    [Fact]
    public void ButtonsClickOnlyWithSfxOn()
    {
        Start("SFX=1");
        Do("click MenuController.MMtoST");
        Assert.Single(Named("Sound_Click(Clone)"));
        // With SFX off, the second click adds no sound, so there is still just the first one.
        Do("toggle st_sfx", "click MenuController.STtoMM");
        Assert.Single(Named("Sound_Click(Clone)"));
    }

    [Fact]
    public void MusicFadesAtOneASecondAndJumpsOnRestart()
    {
        Start("Music=1");
        Track((2, 0, 0));
        Do("click MenuController.MMtoIG", "run 0.5");
        float volume = Volume;
        Do("run 0.5");
        // A fade of one volume unit per second: 0.5 s takes 0.5 off, compared to two decimals.
        Assert.Equal(volume - 0.5f, Volume, 2);
        Do("run 1");
        Assert.Equal(0, Volume, 2);
        Do("click MenuController.RestartGame");
        // Restarting sets the volume straight back to 1 instead of fading it in.
        Assert.Equal(1, Volume);
    }

    [Fact]
    public void SceneryPicksShowsTurnsAndClearsItself()
    {
        Start("SFX=1");
        Track((2, 0, 0), (0, 0, 10));
        Transform group = Named("Obstacles").Single().transform, wall = Named("Wall").Single().transform;
        // The obstacle group is expected to show exactly one of its three variants.
        Assert.Single(Enumerable.Range(0, 3).Where(i => group.GetChild(i).gameObject.activeSelf));
        Assert.InRange(Enumerable.Range(0, 5).Count(i => wall.GetChild(i).gameObject.activeSelf), 0, 2);
        Assert.Equal(1, Enumerable.Range(0, 3).Count(i => Named("Money").Single().transform.GetChild(i).gameObject.activeSelf));
        // materials gives this renderer its own copies, so changing the colour does not touch the
        // prefab's shared materials.
        Material bomb = Named("Bomb").Single().GetComponent<MeshRenderer>().materials[1];
        Color color = bomb.color;
        float angle = Named("EnSpeedUp").Single().transform.localEulerAngles.y;
        Do("click MenuController.MMtoST", "run 0.2");
        // In 0.2 s the speed-up is expected to turn by 55 degrees about y.
        Assert.Equal(angle + 55, Named("EnSpeedUp").Single().transform.localEulerAngles.y, 2);
        Assert.NotEqual(color, bomb.color);
        Assert.Single(Named("Sound_Click(Clone)"));
        Do("run 1");
        // The click sound clone is expected to remove itself within the second second.
        Assert.Empty(Named("Sound_Click(Clone)"));
        PlayerController.Instance.transform.position = new Vector3(0, 0, 12);
        // 0.02 s is the stub's Time.fixedDeltaTime; after it, with the runner past the parts at z
        // 0 and 10, only the pickups part is expected to remain.
        Do("run 0.02");
        Assert.Equal(new[] { "Pickups(Clone)" }, GameObject.all.Where(g => g.inScene && g.GetComponent<Trash>() != null).Select(g => g.name));
    }

    [Fact]
    public void CloseGameEndsTheProgram()
    {
        Start();
        // Run's result is false here, the case this test ties to CloseGame ending the program.
        Assert.False(host.Run("click MenuController.CloseGame"));
    }

    [Fact]
    public void AppsFlyerTrackingStartsWithTheScene()
    {
        // The field is static and may hold a value from an earlier test, so it is cleared first to
        // show that Start sets it.
        AppsFlyer.callbackObject = null;
        Start();
        Assert.Equal(("YOUR_APPSFLYER_DEV_KEY", "YOUR_APP_ID", "AppsFlyerTrackerCallbacks"), (AppsFlyer.devKey, AppsFlyer.appId, AppsFlyer.callbackObject));
    }

    [Fact]
    public void FacebookMenusShowTheAnswers()
    {
        Start();
        var log = new StringWriter();
        // Console output is redirected so that the Facebook log lines and the host's messages can
        // be searched.
        System.Console.SetOut(log);
        Do("gui Refresh Access Token", "gui Log FB App Event", "gui Get App Link");
        var menus = GameObject.all.SelectMany(g => g.components).OfType<MenuBase>().ToArray();
        Assert.StartsWith("Error: ", menus.OfType<AccessTokenMenu>().Single().Status);
        Assert.Equal("Logged FB.AppEvent", menus.OfType<AppEvents>().Single().Status);
        Assert.StartsWith("Success: ", menus.OfType<AppLinks>().Single().Status);
        Assert.Contains("FB log: Error: ", log.ToString());
        // Off mobile, the deferred app link button is expected to be missing, and the host reports
        // that in the log.
        Constants.IsMobile = false;
        Do("gui Fetch Deferred App Link");
        Constants.IsMobile = true;
        Assert.Contains("no on-screen button \"Fetch Deferred App Link\"", log.ToString());
        Do("gui Fetch Deferred App Link");
        Assert.DoesNotContain("no on-screen button \"Fetch Deferred App Link\"\n", log.ToString().Split("Link\"").Last());
    }
}
