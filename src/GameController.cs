/*
 * Runs one level's rules and timer. When the level-loaded event arrives, the config is cast to
 * ExampleLevelDTO, the player is placed at that level's spawn point, its level object is switched
 * on, the kill target and time limit are stored, and the timer coroutine starts. Each kill event
 * counts down to a win, and a timer that runs out while the game is running raises a loss. The
 * timer also opens an attack window every SecondsBetweenAttack seconds, which PlayerWasHit uses up
 * to show blood, play a sound and vibrate.
 */
using System.Collections;
using UnityEngine;

public class GameController : MonoBehaviour
{
    public UILabel Timer;
    public GameObject LevelWonPanel;
    public GameObject LevelLostPanel;
    /// <summary>
    /// Counts down once per kill. Only exact zero triggers the win, so kills after that go negative
    /// and trigger nothing.
    /// </summary>
    private int amountEnemiesToFinishLevel;
    private ExampleLevelDTO _dto;
    private bool _isPaused;
    
    public GameObject Player;
    public Transform[] SpawnPlayerTransforms;
    public GameObject[] levelObjects;

    public GameObject Blood;
    private TweenAlpha BloodTween;

    private float levelTime;
    float _timer;
    bool _canBeAttacked;
    int _health;
    int _currentHealth;

    public bool gameRunning = true;

    public float SecondsBetweenAttack =20f;

	// Use this for initialization
	void Awake ()
	{
	    // The level-load subscription is made once here, while the game events are tied to
	    // OnEnable and OnDisable.
	    GeneralEventSystem.OnLevelFinishedLoadingWithConfigEvent += LevelLoaded;
        if (Blood)
            BloodTween = Blood.GetComponent<TweenAlpha>();
	}

    void OnEnable()
    {
        GameEvents.OnGameLost += GameLost;
        GameEvents.OnEnemyKilled += EnemyKilled;
        GameEvents.OnPlayerWasHit += PlayerWasHit;
    }

    void OnDisable()
    {
        GameEvents.OnGameLost -= GameLost;
        GameEvents.OnEnemyKilled -= EnemyKilled;
        GameEvents.OnPlayerWasHit -= PlayerWasHit;
        GeneralEventSystem.OnLevelFinishedLoadingWithConfigEvent -= LevelLoaded;
    }

    public void LoadMapAfterWinning()
    {
        // Relies on LevelLoaded having set _dto. The flag travels back to the Map scene inside the
        // same object.
        _dto.IsLevelWon = true;
        GeneralEventSystem.Instance.LoadLevelWithConfig("Map", _dto);
    }

    void EnemyKilled()
    {
        amountEnemiesToFinishLevel--;
        if (amountEnemiesToFinishLevel == 0)
        {
            gameRunning = false;
            GameEvents.LevelWon();
            LevelWonPanel.SetActive(true);
        }
    }

    void GameLost()
    {
        gameRunning = false;
        LevelLostPanel.SetActive(true);
    }

    void LevelLoaded(ISceneDTO obj)
    {
        // The cast throws InvalidCastException if the config is any other ISceneDTO type.
        _dto = (ExampleLevelDTO) obj;

        // LevelNumber is 1-based, so level 1 uses index 0. Both arrays need at least LevelNumber
        // entries, or this throws.
        Player.transform.position = SpawnPlayerTransforms[_dto.LevelNumber - 1].position;
        Player.transform.rotation = SpawnPlayerTransforms[_dto.LevelNumber - 1].rotation;
        levelObjects[_dto.LevelNumber - 1].SetActive(true);

        amountEnemiesToFinishLevel = _dto.AmountToKill;
        
        _timer = 0;
        levelTime = _dto.Time;

        // Integer truncation, e.g. a Time of 90 with the default 20 seconds gives 4.
        _health = (int)(_dto.Time / SecondsBetweenAttack);
        _currentHealth = _health;

        StartCoroutine(StartTimer());
    }
    
    IEnumerator StartTimer()
    {
        float timeUntilNextAttack = 0f;
        
        // Time.deltaTime is scaled, so with Time.timeScale at 0 during a pause the timer stands
        // still.
        while (_timer < levelTime)
        {
            // Remaining seconds, truncated. For example, 90 - 12.7 shows 77.
            int t = (int) (_dto.Time - _timer);
            if (!gameRunning)
                Timer.text = string.Empty;
            else
                Timer.text = t.ToString();

            _timer += Time.deltaTime;
            timeUntilNextAttack += Time.deltaTime;
            if (timeUntilNextAttack >= SecondsBetweenAttack)
            {
                // The counter is reset to zero rather than reduced by the interval, so any
                // overshoot past the interval is dropped.
                timeUntilNextAttack = 0f;
                _canBeAttacked = true;
            }
            // Resumes once per frame.
            yield return new WaitForEndOfFrame();
        }
        // A level already won or lost has set gameRunning to false, so no second loss is raised.
        if (gameRunning)
        {
            _canBeAttacked = true;
            Timer.text = string.Empty;
            GameEvents.GameLost();
        }
    }

    public void Pause()
    {
        // gameRunning takes the old pause state. Pausing (false to true) sets it to false, and
        // unpausing sets it back to true.
        gameRunning = _isPaused;
        _isPaused = !_isPaused;
        GameEvents.PauseGame(_isPaused);
        if (_isPaused)
            Time.timeScale = 0f;
        else
            Time.timeScale = 1;
    }

    public void WinGame()
    {
        GameEvents.GameWon();
    }

    void PlayerWasHit(int damage)
    {
        // Only the first hit in each window has an effect. Later hits are ignored until the timer
        // reopens the window.
        if (_canBeAttacked)
        {
            _canBeAttacked = false;
            if (Blood)
                Blood.SetActive(true);
            int random = NGUITools.RandomRange(1, 2);
            // The sound name is "hit" followed by the number returned.
            SoundManager.PlaySFX("hit" + random);
            if (BloodTween)
            {
                BloodTween.ResetToBeginning();
                BloodTween.PlayForward();
            }
            Handheld.Vibrate();
            // Invoke works by method name and uses scaled time, so a pause delays the hiding.
            Invoke("TakeOutBlood", 3f);
        }
    }

    public void TakeOutBlood()
    {
        if (Blood)
        {
            // Sets the sprite's alpha back to 0.8 before hiding it.
            Blood.GetComponent<UI2DSprite>().alpha = 0.8f;
            Blood.SetActive(false);
        }
    }
}
