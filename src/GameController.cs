using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController Instance;

    [Header("Run")]
    public bool gameStarted;
    public float playerSpeed;
    public float enemySpeed;

    [Header("Settings")]
    public float startPlayerSpeed = 0.1f;
    public float startEnemySpeed = 0.08f;
    public float speedUpStep = 0.05f;
    public float levelLength = 100f;
    public float partLength = 10f;

    [Header("Prefabs")]
    public GameObject EnemyDeadParticle;
    public GameObject MoneysParticle;
    public GameObject[] GameStartPrefab;
    public GameObject[] TrackParts;

    private List<GameObject> track = new List<GameObject>();

    private void Awake()
    {
        // Set in Awake, so other scripts can use it in their Start.
        Instance = this;
    }

    void Start()
    {
        GameObject playerParent = GameObject.FindGameObjectWithTag("Character");
        // Clears the model's placeholder children. Destroy waits for the frame's end, and the skin
        // added next is not among these children.
        for (int i = playerParent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(playerParent.transform.GetChild(i).gameObject);
        }
        // The saved "Character" value must index skins; a value outside it throws.
        Instantiate(MenuController.Instance.skins[PlayerPrefs.GetInt("Character")], playerParent.transform).transform.localPosition = Vector3.zero;

        LayLevel();
    }

    private void FixedUpdate()
    {
        if (gameStarted)
        {
            float distance = PlayerController.Instance.transform.position.z;
            MenuController.Instance.UpdateProgressIG(distance);
            // The level is won once the player's z reaches levelLength.
            if (distance >= levelLength)
            {
                WinGame();
            }
        }
    }

    // Lays the saved location's start area and the track parts, picked at random, up to the level's end.
    private void LayLevel()
    {
        Destroy(GameObject.FindGameObjectWithTag("Start"));
        // The saved "Location" value indexes GameStartPrefab, and the start area is laid at z -10.
        Instantiate(GameStartPrefab[PlayerPrefs.GetInt("Location")], new Vector3(0, 0, -10), new Quaternion());

        foreach (GameObject part in track)
        {
            Destroy(part);
        }
        track.Clear();
        // Parts go at partLength, 2×partLength and so on, below levelLength. With 10 and 100 that
        // is z 10 to 90, nine parts.
        for (float z = partLength; z < levelLength; z += partLength)
        {
            track.Add(Instantiate(TrackParts[Random.Range(0, TrackParts.Length)], new Vector3(0, 0, z), new Quaternion()));
        }
    }

    public void StartGame()
    {
        playerSpeed = startPlayerSpeed;
        enemySpeed = startEnemySpeed;
        gameStarted = true;
        MenuController.Instance.SetupInGame(levelLength, PlayerPrefs.GetInt("Moneys"));
        CharObj.Instance.SetLive();
    }

    private void WinGame()
    {
        gameStarted = false;
        enemySpeed = 0;
        // The level is raised before skins are checked, so skins unlock at the new level.
        PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        MenuController.Instance.CheckLevelSkins(PlayerPrefs.GetInt("Level"));
        CharObj.Instance.SetWin();
        MenuController.Instance.IGtoWIN();
    }

    public void LoseGame()
    {
        // A loss after a win, or a second loss in the same run, changes nothing.
        if (gameStarted == false)
        {
            return;
        }
        gameStarted = false;
        enemySpeed = 0;
        CharObj.Instance.SetLose();
        // Vibrates only when "Vibro" is saved as exactly 1.
        if (PlayerPrefs.GetInt("Vibro") == 1)
        {
            Handheld.Vibrate();
        }
        MusicController.Instance.SetTargetVolume(0);
        MenuController.Instance.IGtoLOSE();
    }

    public void AddMoneys(int moneys)
    {
        PlayerPrefs.SetInt("Moneys", PlayerPrefs.GetInt("Moneys") + moneys);
        MenuController.Instance.UpdateMoneyIG(PlayerPrefs.GetInt("Moneys"));
    }

    public void SpeedUp()
    {
        playerSpeed += speedUpStep;
    }

    public void EnemySpeedUp()
    {
        enemySpeed += speedUpStep;
    }

    public void RestartGame()
    {
        ResetLevel();
        StartGame();
    }

    public void ResetGame()
    {
        gameStarted = false;
        enemySpeed = 0;
        ResetLevel();
        CameraFollower.Instance.SetPauseView();
        CharObj.Instance.SetLive();
    }

    private void ResetLevel()
    {
        LayLevel();
        PlayerController.Instance.Reset();
        MusicController.Instance.SetVolume(1);
    }
}
