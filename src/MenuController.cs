/*
 * Runs the game's menu screens from one scene-wide singleton: main menu, in-game HUD, win, lose,
 * settings, skin shop, location shop and the purchase window. Most public button handlers play an
 * optional click sound, call ChangeWindow and read or write PlayerPrefs. PlayerPrefs holds all the
 * shared state: Level, Moneys, the equipped Character and Location, per-item ownership flags such
 * as Character7 or Location2, and the SFX, Music, Trash and Vibro switches. ChangeWindow fills the
 * target screen's labels and starts a two-phase scale animation that FixedUpdate runs, shrinking
 * the current window and then growing the new one. The two shops keep a cursor (selectedSkin with
 * selectedPack, or selectedLevel) that their Refresh methods clamp, preview in the scene and turn
 * into buy or select buttons, calling into the GameController, CameraFollower and PlayerController
 * singletons along the way.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.Purchasing;


/// <summary>
/// Sits on a GameObject that also carries the music AudioSource that UpdateSettings mutes; the
/// serialized fields are grouped per screen by the Header attributes.
/// </summary>
public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so other components can reach the menu from their Start or later; if two
    /// instances exist, the one whose Awake runs last is kept.
    /// </summary>
    public static MenuController Instance;

    [Header("MainMenu")]
    public GameObject window_mm;
    /// <summary>
    /// RefreshMM writes the same string to this Text and to a second Text on its first child, as
    /// the other paired labels below are written.
    /// </summary>
    public Text mm_level;

    [Header("InGame")]
    public GameObject window_ig;
    /// <summary>
    /// SetupInGame sets its maximum to the level distance, and UpdateProgressIG moves it during the
    /// run.
    /// </summary>
    public Slider ig_progress;
    public Text ig_moneys;
    public Text ig_curLevel;
    public Text ig_nextLevel;

    [Header("Win")]
    public GameObject window_win;
    public Text win_moneys;
    public Text win_level;

    [Header("Continue")]
    public GameObject window_continue;

    [Header("Lose")]
    public GameObject window_lose;
    public Text lose_level;

    [Header("Settings")]
    public GameObject window_settings;
    /// <summary>
    /// Each toggle mirrors one PlayerPrefs flag, with 1 meaning on: st_sound maps to Music, st_sfx
    /// to SFX, st_trash to Trash and st_vibro to Vibro.
    /// </summary>
    public Toggle st_sound;
    public Toggle st_sfx;
    public Toggle st_trash;
    public Toggle st_vibro;

    [Header("Shop")]
    public GameObject window_shop;
    /// <summary>
    /// RefreshShop turns Button.interactable off on these at the first and last skin of the current
    /// pack.
    /// </summary>
    public GameObject sh_prev;
    public GameObject sh_next;
    /// <summary>
    /// RefreshShop sets at most one of sh_buy, sh_select, sh_levelUnlock and sh_buyDonate active,
    /// and none when the previewed skin is the equipped one.
    /// </summary>
    public GameObject sh_buy;
    public GameObject sh_select;
    public Text sh_price;
    public Text sh_allMoneys;
    public Text sh_levelUnlockInfo;

    public GameObject sh_levelUnlock;
    public GameObject sh_buyDonate;
    public GameObject sh_packNext;
    public GameObject sh_packPrev;
    public Text sh_PackName;

    [Header("Levels Shop")]
    public GameObject window_ls;
    public GameObject ls_next;
    public GameObject ls_prev;
    /// <summary>
    /// Holds one child image per location; RefreshLevelsShop activates only the child whose index
    /// equals selectedLevel.
    /// </summary>
    public GameObject ls_images;
    public GameObject ls_buy;
    public GameObject ls_select;
    public Text ls_price;
    public Text ls_allmoneys;
    public Text ls_locationName;

    [Header("IAP")]
    public GameObject window_iap;




    /// <summary>
    /// startAnim lets FixedUpdate run a transition; animFirst is true while lastWindow shrinks and
    /// false while newWindow grows; lerpA is the shared parameter, rising past 1 in the first phase
    /// and falling to 0 in the second.
    /// </summary>
    private bool startAnim;
    private RectTransform lastWindow;
    private RectTransform newWindow;
    private float lerpA;
    private bool animFirst = true;

    /// <summary>
    /// Index into skins of the skin previewed in the shop, which can differ from the equipped one
    /// stored under the Character key.
    /// </summary>
    public int selectedSkin;
    /// <summary>
    /// 0, 1 or 2 for the packs RefreshShop names Premium, Level and Super.
    /// </summary>
    public int selectedPack;
    /// <summary>
    /// Premium pack prices, indexed directly by skin index because that pack starts at index 0:
    /// skin 3 costs 50000.
    /// </summary>
    private int[] pricesSkins = new int[] { 0, 5000, 25000, 50000, 100000 };
    /// <summary>
    /// Level pack thresholds, indexed by skin index minus skins_lvlSTid: skin 7 maps to entry 2,
    /// unlocked at level 50.
    /// </summary>
    private int[] levelsSkins = new int[] { 5, 25, 50, 100, 150 };

    /// <summary>
    /// Skin prefabs indexed by the Character value; the inclusive ranges below split indices 0–4,
    /// 5–9 and 10–12 into the three packs.
    /// </summary>
    public GameObject[] skins;
    /// <summary>
    /// Inclusive first and last indices of each pack; RefreshShop forces selectedSkin into the
    /// range of selectedPack.
    /// </summary>
    private int skins_prSTid = 0;
    private int skins_prEDid = 4;
    private int skins_lvlSTid = 5;
    private int skins_lvlEDid = 9;
    private int skins_exSTid = 10;
    private int skins_exEDid = 12;

    /// <summary>
    /// Location index previewed in the levels shop; the equipped one is stored under the Location
    /// key.
    /// </summary>
    public int selectedLevel;
    /// <summary>
    /// Location prices by index, one per name set in RefreshLevelsShop.
    /// </summary>
    private int[] pricesLevels = new int[] { 0, 25000, 100000 };

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // The main menu is the window shown at start, so it is the one the first transition
        // shrinks.
        lastWindow = window_mm.GetComponent<RectTransform>();
        RefreshMM(PlayerPrefs.GetInt("Level"));




        // The bool passed by onValueChanged is ignored; ToggleValueChanged reads isOn from the
        // toggle itself.
        st_sound.onValueChanged.AddListener((bool e) =>
        {
            ToggleValueChanged(st_sound);
        });
        st_sfx.onValueChanged.AddListener((bool e) =>
        {
            ToggleValueChanged(st_sfx);
        });
        st_trash.onValueChanged.AddListener((bool e) =>
        {
            ToggleValueChanged(st_trash);
        });
        st_vibro.onValueChanged.AddListener((bool e) =>
        {
            ToggleValueChanged(st_vibro);
        });

        // Applies the saved Music flag to the AudioSource at once, before the settings screen is
        // ever opened.
        UpdateSettings();
    }

    /// <summary>
    /// Steps at the fixed timestep, each phase moving lerpA by fixedDeltaTime * 4 per call, so a
    /// phase lasts about a quarter second: at a 0.02 step lerpA climbs 0.08 per call and passes 1
    /// after 13 calls, reaching 1.04.
    /// </summary>
    private void FixedUpdate()
    {
        if (startAnim)
        {
            if (animFirst)
            {
                lerpA += Time.fixedDeltaTime * 4f;
                // Vector3.Lerp clamps its parameter to 0..1, so an overshoot such as 1.04 still
                // gives a scale of exactly zero.
                lastWindow.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, lerpA);
                if (lerpA >= 1f)
                {
                    animFirst = false;
                    // The swap happens only once the old window is fully shrunk; ChangeWindow
                    // already set the new one to zero scale, so it grows from nothing.
                    lastWindow.gameObject.SetActive(false);
                    newWindow.gameObject.SetActive(true);
                }
            }
            else
            {
                // lerpA now counts down from its overshoot, and lerping from one to zero with a
                // falling parameter grows newWindow back to full size.
                lerpA -= Time.fixedDeltaTime * 4f;
                newWindow.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, lerpA);
                if (lerpA <= 0f)
                {
                    // Clears a negative remainder so the next transition starts its shrink from
                    // full scale.
                    lerpA = 0f;
                    animFirst = true;
                    startAnim = false;
                    // The window just shown becomes the one the next ChangeWindow shrinks.
                    lastWindow = newWindow;
                }
            }
        }
    }

    /// <summary>
    /// Starts a transition to window and fills its labels first, so they are current as it grows
    /// in. lerpA and animFirst are not reset here, so a call while a transition is running keeps
    /// the current phase and only swaps the target.
    /// </summary>
    private void ChangeWindow(GameObject window)
    {
        startAnim = true;
        newWindow = window.GetComponent<RectTransform>();
        newWindow.localScale = Vector3.zero;
        if (window == window_mm)
        {
            RefreshMM(PlayerPrefs.GetInt("Level"));
        }
        else if (window == window_win)
        {
            // The saved level is shown minus one, so with Level 8 saved the win screen reads Level
            // #7; the money shown is the total Moneys balance.
            RefreshWIN(PlayerPrefs.GetInt("Level") - 1, PlayerPrefs.GetInt("Moneys"));
        }
        else if (window == window_lose)
        {
            RefreshLOSE(PlayerPrefs.GetInt("Level"));
        }
        else if (window == window_settings)
        {
            RefreshSettings();
        }
    }

    /// <summary>
    /// Most handlers below begin the same way: when SFX is 1 they spawn the Sound_Click resource at
    /// the player's position, which needs PlayerController.Instance to exist.
    /// </summary>
    public void MMtoIG()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        ChangeWindow(window_ig);
        CameraFollower.Instance.SetToGame();
        GameController.Instance.StartGame();
    }

    public void IGtoLOSE()
    {
        ChangeWindow(window_lose);
    }

    public void IGtoWIN()
    {
        ChangeWindow(window_win);
    }

    public void RestartGame()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        GameController.Instance.RestartGame();
        ChangeWindow(window_ig);
    }

    public void GameToMainMenu()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        GameController.Instance.ResetGame();
        ChangeWindow(window_mm);
    }

    /// <summary>
    /// Prepares the HUD for a run: the slider spans 0..levelDistance and starts empty, and the
    /// labels show the saved level and the next one, such as 3 and 4.
    /// </summary>
    public void SetupInGame(float levelDistance, int moneys)
    {
        ig_progress.maxValue = levelDistance;
        ig_progress.value = 0f;
        ig_moneys.text = moneys.ToString() + "$";
        ig_moneys.transform.GetChild(0).GetComponent<Text>().text = moneys.ToString() + "$";

        ig_curLevel.text = PlayerPrefs.GetInt("Level").ToString();
        ig_nextLevel.text = (PlayerPrefs.GetInt("Level") + 1).ToString();

    }
    /// <summary>
    /// Unity's Slider clamps the value to its range, so progress past levelDistance shows as full.
    /// </summary>
    public void UpdateProgressIG(float newValue)
    {
        ig_progress.value = newValue;
    }
    public void UpdateMoneyIG(int moneys)
    {
        ig_moneys.text = moneys.ToString() + "$";
        ig_moneys.transform.GetChild(0).GetComponent<Text>().text = moneys.ToString() + "$";
    }

    public void RefreshMM(int level)
    {
        mm_level.text = "Level #" + level.ToString();
        mm_level.transform.GetChild(0).GetComponent<Text>().text = "Level #" + level.ToString();
    }

    /// <summary>
    /// Application.Quit has no effect when running in the editor.
    /// </summary>
    public void CloseGame()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        Application.Quit();
    }

    public void RefreshWIN(int level, int moneys)
    {
        win_level.text = "Level #" + level.ToString();
        win_level.transform.GetChild(0).GetComponent<Text>().text = "Level #" + level.ToString();

        win_moneys.text = moneys.ToString() + "$";
        win_moneys.transform.GetChild(0).GetComponent<Text>().text = moneys.ToString() + "$";
    }

    public void RefreshLOSE(int level)
    {
        lose_level.text = "Level #" + level.ToString();
        lose_level.transform.GetChild(0).GetComponent<Text>().text = "Level #" + level.ToString();

    }

    /// <summary>
    /// A PlayerPrefs key that was never written reads as 0, so each toggle shows off until its flag
    /// is saved as 1. Setting isOn fires onValueChanged when the value changes, which runs
    /// ToggleValueChanged and writes the same value back.
    /// </summary>
    private void RefreshSettings()
    {
        st_sfx.isOn = PlayerPrefs.GetInt("SFX") == 1 ? true : false;
        st_trash.isOn = PlayerPrefs.GetInt("Trash") == 1 ? true : false;
        st_sound.isOn = PlayerPrefs.GetInt("Music") == 1 ? true : false;
        st_vibro.isOn = PlayerPrefs.GetInt("Vibro") == 1 ? true : false;
    }

    /// <summary>
    /// Saves the changed toggle as 1 or 0 under its key, then reapplies the music mute; of the four
    /// flags only Music takes effect in this class.
    /// </summary>
    void ToggleValueChanged(Toggle change)
    {
        if (change == st_sfx)
        {
            PlayerPrefs.SetInt("SFX", st_sfx.isOn ? 1 : 0);
        }
        else if (change == st_trash)
        {
            PlayerPrefs.SetInt("Trash", st_trash.isOn ? 1 : 0);
        }
        else if (change == st_sound)
        {
            PlayerPrefs.SetInt("Music", st_sound.isOn ? 1 : 0);
        }
        else if (change == st_vibro)
        {
            PlayerPrefs.SetInt("Vibro", st_vibro.isOn ? 1 : 0);
        }
        UpdateSettings();
    }

    /// <summary>
    /// Needs an AudioSource on this same GameObject; Music 1 unmutes it and any other value mutes
    /// it.
    /// </summary>
    public void UpdateSettings()
    {
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            GetComponent<AudioSource>().mute = false;
        }
        else
        {
            GetComponent<AudioSource>().mute = true;
        }
    }

    public void MMtoST()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        RefreshSettings();
        ChangeWindow(window_settings);

    }

    public void STtoMM()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        ChangeWindow(window_mm);
    }
    public void MMtoSH()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        ChangeWindow(window_shop);

        // Opens the shop on the equipped skin and picks the pack whose inclusive range holds it,
        // e.g. Character 11 gives pack 2. A value outside all three ranges leaves selectedPack as
        // it was.
        selectedSkin = PlayerPrefs.GetInt("Character");

        if (selectedSkin >= skins_prSTid && selectedSkin <= skins_prEDid)
        {
            selectedPack = 0;
        }
        if (selectedSkin >= skins_lvlSTid && selectedSkin <= skins_lvlEDid)
        {
            selectedPack = 1;
        }
        if (selectedSkin >= skins_exSTid && selectedSkin <= skins_exEDid)
        {
            selectedPack = 2;
        }


        // RefreshShop then clamps selectedSkin into that pack and builds the preview.
        RefreshShop();
    }

    public void SHtoMM()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        ChangeWindow(window_mm);

        // Replaces the preview the shop left under the Character-tagged object with the equipped
        // skin, so a skin only viewed in the shop does not stay on the player.
        GameObject playerParent = GameObject.FindGameObjectWithTag("Character");
        for (int i = playerParent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(playerParent.transform.GetChild(i).gameObject);
        }
        Instantiate(skins[PlayerPrefs.GetInt("Character")], playerParent.transform).transform.localPosition = Vector3.zero;

    }



    public void ShopNext()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        // RefreshShop keeps the index in range: it disables this button at the pack's last skin
        // and resets any index outside the pack to the pack's first skin.
        selectedSkin++;
        RefreshShop();
    }

    public void ShopPrev()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        selectedSkin--;
        RefreshShop();
    }

    public void ShopPackNext()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        // selectedSkin stays in the old pack's range, so RefreshShop resets it to the new pack's
        // first skin: from skin 3 in pack 0, ShopPackNext shows skin 5.
        selectedPack++;
        RefreshShop();
    }
    public void ShopPackPrev()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        selectedPack--;
        RefreshShop();
    }

    public void ShopBuy()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        // pricesSkins has five entries indexed by selectedSkin, matching the Premium pack's
        // indices 0–4. With enough money it charges the price, marks Character<index> owned and
        // equips the skin; otherwise it opens the purchase window.
        if (PlayerPrefs.GetInt("Moneys") >= pricesSkins[selectedSkin])
        {
            if (PlayerPrefs.GetInt("SFX") == 1)
            {
                Instantiate(Resources.Load("Sound_Buy"), PlayerController.Instance.transform.position, new Quaternion());
            }
            PlayerPrefs.SetInt("Moneys", PlayerPrefs.GetInt("Moneys") - pricesSkins[selectedSkin]);
            PlayerPrefs.SetInt("Character" + selectedSkin.ToString(), 1);
            PlayerPrefs.SetInt("Character", selectedSkin);

            RefreshShop();
        }
        else
        {
            OpenIAP();
        }
    }

    /// <summary>
    /// Equips an owned skin; RefreshShop then hides the select button because the previewed skin is
    /// now the equipped one.
    /// </summary>
    public void ShopSelect()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        PlayerPrefs.SetInt("Character", selectedSkin);
        RefreshShop();
    }

    /// <summary>
    /// Rebuilds the shop in a fixed order: balance label, removal of the old preview, pack buttons
    /// and clamping, new preview, then the buy or select area, which must come after clamping
    /// because it indexes by selectedSkin.
    /// </summary>
    public void RefreshShop()
    {
        sh_allMoneys.text = PlayerPrefs.GetInt("Moneys").ToString() + "$";
        sh_allMoneys.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Moneys").ToString() + "$";


        GameObject playerParent = GameObject.FindGameObjectWithTag("Character");
        for (int i = playerParent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(playerParent.transform.GetChild(i).gameObject);
        }
        // Premium is the first pack, so its pack-previous button is off; the Super pack mirrors
        // this at the other end.
        if (selectedPack == 0)
        {
            sh_packPrev.GetComponent<Button>().interactable = false;
            sh_packNext.GetComponent<Button>().interactable = true;
            sh_PackName.text = "Premium Pack";
            sh_PackName.transform.GetChild(0).GetComponent<Text>().text = "Premium Pack";
            // An index outside the pack, as after switching packs, falls back to the pack's first
            // skin.
            if (selectedSkin < skins_prSTid || selectedSkin > skins_prEDid)
            {
                selectedSkin = skins_prSTid;
            }

            if (selectedSkin == skins_prSTid)
            {
                sh_prev.GetComponent<Button>().interactable = false;
            }
            else
            {
                sh_prev.GetComponent<Button>().interactable = true;
            }

            if (selectedSkin == skins_prEDid)
            {
                sh_next.GetComponent<Button>().interactable = false;
            }
            else
            {
                sh_next.GetComponent<Button>().interactable = true;
            }
        }
        else if (selectedPack == 1)
        {
            sh_packPrev.GetComponent<Button>().interactable = true;
            sh_packNext.GetComponent<Button>().interactable = true;
            sh_PackName.text = "Level Pack";
            sh_PackName.transform.GetChild(0).GetComponent<Text>().text = "Level Pack";
            if (selectedSkin < skins_lvlSTid || selectedSkin > skins_lvlEDid)
            {
                selectedSkin = skins_lvlSTid;
            }

            if (selectedSkin == skins_lvlSTid)
            {
                sh_prev.GetComponent<Button>().interactable = false;
            }
            else
            {
                sh_prev.GetComponent<Button>().interactable = true;
            }

            if (selectedSkin == skins_lvlEDid)
            {
                sh_next.GetComponent<Button>().interactable = false;
            }
            else
            {
                sh_next.GetComponent<Button>().interactable = true;
            }
        }
        else if (selectedPack == 2)
        {
            sh_packPrev.GetComponent<Button>().interactable = true;
            sh_packNext.GetComponent<Button>().interactable = false;
            sh_PackName.text = "Super Pack";
            sh_PackName.transform.GetChild(0).GetComponent<Text>().text = "Super Pack";
            if (selectedSkin < skins_exSTid || selectedSkin > skins_exEDid)
            {
                selectedSkin = skins_exSTid;
            }

            if (selectedSkin == skins_exSTid)
            {
                sh_prev.GetComponent<Button>().interactable = false;
            }
            else
            {
                sh_prev.GetComponent<Button>().interactable = true;
            }

            if (selectedSkin == skins_exEDid)
            {
                sh_next.GetComponent<Button>().interactable = false;
            }
            else
            {
                sh_next.GetComponent<Button>().interactable = true;
            }
        }

        // The preview is spawned as a child of the Character-tagged object at its origin; SHtoMM
        // later swaps it for the equipped skin.
        Instantiate(skins[selectedSkin], playerParent.transform).transform.localPosition = Vector3.zero;

        // A Character<index> flag of 0, or one never written, means the skin is not owned.
        if (PlayerPrefs.GetInt("Character" + selectedSkin.ToString()) == 0)
        {
            if (selectedPack == 0)
            {
                sh_levelUnlock.SetActive(false);
                sh_select.SetActive(false);
                sh_buy.SetActive(true);
                sh_buyDonate.SetActive(false);
                sh_price.text = pricesSkins[selectedSkin].ToString() + "$";
                sh_price.transform.GetChild(0).GetComponent<Text>().text = pricesSkins[selectedSkin].ToString() + "$";
                // Gold when the balance covers the price, grey otherwise; the button stays
                // clickable, and ShopBuy opens the purchase window when money is short.
                if (PlayerPrefs.GetInt("Moneys") >= pricesSkins[selectedSkin])
                {
                    sh_buy.GetComponent<Image>().color = new Color32(255, 202, 0, 255);
                }
                else
                {
                    sh_buy.GetComponent<Image>().color = new Color32(178, 178, 178, 255);
                }
            }
            else if (selectedPack == 1)
            {
                sh_levelUnlock.SetActive(true);
                sh_select.SetActive(false);
                sh_buy.SetActive(false);
                sh_buyDonate.SetActive(false);
                // Level pack skins have no buy button here; CheckLevelSkins grants them as levels
                // are reached.
                sh_levelUnlockInfo.text = "Unlocked at level " + levelsSkins[selectedSkin - skins_lvlSTid].ToString();
                sh_levelUnlockInfo.transform.GetChild(0).GetComponent<Text>().text = "Unlocked at level " + levelsSkins[selectedSkin - skins_lvlSTid].ToString();
            }
            else if (selectedPack == 2)
            {
                sh_levelUnlock.SetActive(false);
                sh_select.SetActive(false);
                sh_buy.SetActive(false);
                sh_buyDonate.SetActive(true);
            }

        }
        else
        {
            // For an owned skin, the select button appears only if it is not the equipped one.
            sh_levelUnlock.SetActive(false);
            sh_buy.SetActive(false);
            sh_buyDonate.SetActive(false);
            if (PlayerPrefs.GetInt("Character") != selectedSkin)
            {
                sh_buy.SetActive(false);
                sh_select.SetActive(true);
            }
            else
            {
                sh_buy.SetActive(false);
                sh_select.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Grants each Level pack skin whose threshold the given level has reached, e.g. level 60
    /// passes 5, 25 and 50 and marks skins 5, 6 and 7 owned. It only sets flags to 1, so repeated
    /// calls change nothing and a lower level never removes a skin.
    /// </summary>
    public void CheckLevelSkins(int level)
    {
        for (int i = 0; i < levelsSkins.Length; i++)
        {
            if (level >= levelsSkins[i])
            {
                PlayerPrefs.SetInt("Character" + (skins_lvlSTid + i).ToString(), 1);
            }
        }
    }

    /// <summary>
    /// Marks all three Super pack skins (10 to 12) owned and equips selectedSkin without changing
    /// Moneys, then rebuilds the shop.
    /// </summary>
    public void BetaDonateBuy()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Buy"), PlayerController.Instance.transform.position, new Quaternion());
        }
        PlayerPrefs.SetInt("Character10", 1);
        PlayerPrefs.SetInt("Character11", 1);
        PlayerPrefs.SetInt("Character12", 1);

        PlayerPrefs.SetInt("Character", selectedSkin);

        RefreshShop();
    }

    /// <summary>
    /// The levels shop always opens at location 0, not at the saved Location.
    /// </summary>
    public void MMtoLS()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        ChangeWindow(window_ls);

        selectedLevel = 0;

        RefreshLevelsShop();
    }

    public void LStoMM()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        ChangeWindow(window_mm);

        // Replaces the Start-tagged preview built by RefreshLevelsShop with the start prefab of
        // the saved Location at the same (0, 0, -10), so a location only viewed in the shop does
        // not remain.
        Destroy(GameObject.FindGameObjectWithTag("Start"));
        Instantiate(GameController.Instance.GameStartPrefab[PlayerPrefs.GetInt("Location")], new Vector3(0, 0, -10), new Quaternion());
    }

    public void LevelsNext()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        // RefreshLevelsShop keeps the index in range by disabling next at index 2 and previous at
        // index 0.
        selectedLevel++;
        RefreshLevelsShop();
    }

    public void LevelsPrev()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        selectedLevel--;
        RefreshLevelsShop();
    }

    /// <summary>
    /// Rebuilds the levels shop: balance label, the single active image, location name and
    /// navigation buttons, a fresh start-prefab preview, then buy or select buttons from the
    /// Location&lt;index&gt; ownership flag.
    /// </summary>
    public void RefreshLevelsShop()
    {
        ls_allmoneys.text = PlayerPrefs.GetInt("Moneys").ToString() + "$";
        ls_allmoneys.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Moneys").ToString() + "$";

        for (int i = 0; i < ls_images.transform.childCount; i++)
        {
            if (selectedLevel == i)
            {
                ls_images.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                ls_images.transform.GetChild(i).gameObject.SetActive(false);
            }

        }


        // Locations 0 and 2 are the ends of the list, so their previous or next button is
        // disabled.
        if (selectedLevel == 0)
        {
            ls_prev.GetComponent<Button>().interactable = false;
            ls_next.GetComponent<Button>().interactable = true;
            ls_locationName.text = "Market";
            ls_locationName.transform.GetChild(0).GetComponent<Text>().text = "Market";
        }
        else if (selectedLevel == 1)
        {
            ls_prev.GetComponent<Button>().interactable = true;
            ls_next.GetComponent<Button>().interactable = true;
            ls_locationName.text = "Streets";
            ls_locationName.transform.GetChild(0).GetComponent<Text>().text = "Streets";
        }
        else if (selectedLevel == 2)
        {
            ls_prev.GetComponent<Button>().interactable = true;
            ls_next.GetComponent<Button>().interactable = false;
            ls_locationName.text = "Abstract";
            ls_locationName.transform.GetChild(0).GetComponent<Text>().text = "Abstract";
        }

        // Removes the current Start-tagged object and spawns GameStartPrefab[selectedLevel] at (0,
        // 0, -10), so the scene behind the menu previews the location.
        Destroy(GameObject.FindGameObjectWithTag("Start"));
        Instantiate(GameController.Instance.GameStartPrefab[selectedLevel], new Vector3(0, 0, -10), new Quaternion());

        // 0 or a never-written key means the location is not owned; the buy button turns gold or
        // grey by the same balance test as in the skin shop.
        if (PlayerPrefs.GetInt("Location" + selectedLevel.ToString()) == 0)
        {
            ls_select.SetActive(false);
            ls_buy.SetActive(true);
            ls_price.text = pricesLevels[selectedLevel].ToString() + "$";
            ls_price.transform.GetChild(0).GetComponent<Text>().text = pricesLevels[selectedLevel].ToString() + "$";
            if (PlayerPrefs.GetInt("Moneys") >= pricesLevels[selectedLevel])
            {
                ls_buy.GetComponent<Image>().color = new Color32(255, 202, 0, 255);
            }
            else
            {
                ls_buy.GetComponent<Image>().color = new Color32(178, 178, 178, 255);
            }

        }
        else
        {
            // For an owned location, select is shown only when it is not the saved one.
            if (PlayerPrefs.GetInt("Location") != selectedLevel)
            {
                ls_buy.SetActive(false);
                ls_select.SetActive(true);
            }
            else
            {
                ls_buy.SetActive(false);
                ls_select.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same flow as ShopBuy: charge pricesLevels[selectedLevel], set Location&lt;index&gt; to 1,
    /// make it the saved Location and refresh; a short balance opens the purchase window instead.
    /// </summary>
    public void LevelsBuy()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }

        if (PlayerPrefs.GetInt("Moneys") >= pricesLevels[selectedLevel])
        {
            if (PlayerPrefs.GetInt("SFX") == 1)
            {
                Instantiate(Resources.Load("Sound_Buy"), PlayerController.Instance.transform.position, new Quaternion());
            }
            PlayerPrefs.SetInt("Moneys", PlayerPrefs.GetInt("Moneys") - pricesLevels[selectedLevel]);
            PlayerPrefs.SetInt("Location" + selectedLevel.ToString(), 1);
            PlayerPrefs.SetInt("Location", selectedLevel);

            RefreshLevelsShop();
        }
        else
        {
            OpenIAP();
        }
    }

    public void LevelsSelect()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        // The saved Location is the prefab LStoMM restores when leaving the shop.
        PlayerPrefs.SetInt("Location", selectedLevel);
        RefreshLevelsShop();
    }

    /// <summary>
    /// Writes the current Moneys total into the win, skin shop and levels shop balance labels at
    /// once, whether or not those windows are shown.
    /// </summary>
    public void RefreshAllMoneys()
    {
        win_moneys.text = PlayerPrefs.GetInt("Moneys").ToString() + "$";
        win_moneys.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Moneys").ToString() + "$";

        sh_allMoneys.text = PlayerPrefs.GetInt("Moneys").ToString() + "$";
        sh_allMoneys.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Moneys").ToString() + "$";

        ls_allmoneys.text = PlayerPrefs.GetInt("Moneys").ToString() + "$";
        ls_allmoneys.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt("Moneys").ToString() + "$";

    }

    /// <summary>
    /// Turns the purchase window on directly, outside the ChangeWindow animation, so the window
    /// underneath stays active.
    /// </summary>
    public void OpenIAP()
    {
        if (PlayerPrefs.GetInt("SFX") == 1)
        {
            Instantiate(Resources.Load("Sound_Click"), PlayerController.Instance.transform.position, new Quaternion());
        }
        window_iap.SetActive(true);
    }
}
