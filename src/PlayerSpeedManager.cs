using System.Collections;
using UnityEngine;

/// <summary>
/// Moves this object right at movingSpeed and raises that speed on a timer and at distance marks,
/// passing it on to animation, music pitch and score.
/// </summary>
public class PlayerSpeedManager : MonoBehaviour
{
    public float movingSpeed, maxMovingSpeed, incrementOverTime, secsForNewIncremention;

    [System.Serializable]
    public struct SpeedMarksArray
    {
        public float distOfTheMark;
        public float speedOfTheMark;
    }

    public SpeedMarksArray[] speedMarksArray;
    int speedMarkLvl;

    public float distToUnlockModes;
    [HideInInspector]
    public bool isGameModesUnlocked;
    float oldCycleDist;

    //References
    PlayersManager playersManager;
    Animator shadowAnimator, lightAnimator;
    MusicManager musicManager;
    GameManager gameManager;
    ScoreManager scoreManager;

    // Start is called before the first frame update
    void Start()
    {
        playersManager = GetComponent<PlayersManager>();
        shadowAnimator = playersManager.playerShadow.GetComponentInChildren<Animator>();
        lightAnimator = playersManager.playerLight.GetComponentInChildren<Animator>();
        musicManager = FindObjectOfType<MusicManager>();
        gameManager = FindObjectOfType<GameManager>();
        scoreManager = FindObjectOfType<ScoreManager>();
    }

    // Update is called once per frame
    void Update()
    {
        //Move to the right
        if (movingSpeed>0f)
            transform.Translate(Time.deltaTime * movingSpeed, 0f, 0f);
    }

    void OnBothPlayersReady()
    {
        // The first periodic increase comes one second after both players are ready.
        Invoke("IncreaseSpeedPeriodically", 1f);
    }

    public void SetMovingSpeed(float newMovingSpeed)
    {
        // Every speed change passes through here, so movingSpeed never exceeds maxMovingSpeed.
        if (newMovingSpeed >= maxMovingSpeed)
        {
            newMovingSpeed = maxMovingSpeed;
        }

        movingSpeed = newMovingSpeed;
        scoreManager.speedOfPlayers = movingSpeed;
        // Maps speed to the blend value, e.g. speed 2 gives 0, speed 5 gives 0.5 and speed 8 gives
        // 1.
        float animationSpeed = (movingSpeed-2f) / 6f;
        shadowAnimator.SetFloat("moveAnimBlend", animationSpeed);
        lightAnimator.SetFloat("moveAnimBlend", animationSpeed);

        if (movingSpeed <= 4f)
        {
            musicManager.audioSource.pitch = 1f;
        }
        else
        {
            // Pitch rises 0.1 per unit above speed 4, e.g. speed 6 gives pitch 1.2.
            musicManager.audioSource.pitch = 1f + ((movingSpeed - 4f) * 0.1f);
        }
    }

    void IncreaseSpeedPeriodically()
    {
        // At max speed only the marks are checked; the call below still reschedules.
        if (movingSpeed >= maxMovingSpeed)
            CheckNewSpeedMark();
        // After game over the speed is left as it is, but the call below still reschedules.
        else if (movingSpeed <= maxMovingSpeed && gameManager.isGameOver == false)
        {
            SetMovingSpeed(movingSpeed + incrementOverTime);
            CheckNewSpeedMark();
        }
        //Period of speed increase is based in the amount of seconds stated in secsForNewIncremention
        Invoke("IncreaseSpeedPeriodically", secsForNewIncremention);
    }

    void CheckNewSpeedMark()
    {
        if (gameManager.isGameOver == true)
            return;

        if (isGameModesUnlocked == false)
        {
            //Variable transform.position.x will increase progressively
            if (transform.position.x > distToUnlockModes)
            {
                isGameModesUnlocked = true;
                gameManager.UnlockGameModes();
            }
        }

        //Prevent an error if the length of the array has eneded
        if (speedMarkLvl < speedMarksArray.Length)
        {
            //oldCycleDist is updated when the game modes are unlocked
            if (transform.position.x - oldCycleDist > speedMarksArray[speedMarkLvl].distOfTheMark)
            {
                StartCoroutine(ChangeSpeedSmoothlyRoutine(speedMarksArray[speedMarkLvl].speedOfTheMark));
                // Moving to the next mark makes each mark fire only once per cycle.
                speedMarkLvl++;
            }
        }
    }

    public void OnUnlockGameModes()
    {
        oldCycleDist = transform.position.x;
        // Later cycles start from mark 1, so mark 0 applies only before unlocking, and mark
        // distances count from the unlock position.
        speedMarkLvl = 1;
    }

    IEnumerator ChangeSpeedSmoothlyRoutine(float newMovingSpeed)
    {
        // 0.5 units per second, so going from speed 4 to 6 takes about 4 seconds.
        float incrementOfSpeedPerSec = 0.5f; //This should always remain the same

        if (newMovingSpeed > movingSpeed) //If it's gonna increase the speed
        {
            while (movingSpeed < newMovingSpeed && movingSpeed < maxMovingSpeed && gameManager.isGameOver == false)
            {
                SetMovingSpeed(movingSpeed + incrementOfSpeedPerSec * Time.deltaTime);
                yield return null;
            }
        }
        else //If it's gonna decrease the speed
        {
            while (movingSpeed > newMovingSpeed && gameManager.isGameOver == false)
            {
                SetMovingSpeed(movingSpeed - incrementOfSpeedPerSec * Time.deltaTime);
                yield return null;
            }
        }
        // The loop can overshoot by one frame's step, so this snaps to the exact target. It is
        // skipped after game over.
        if (gameManager.isGameOver == false)
            SetMovingSpeed(newMovingSpeed);

    }
}
