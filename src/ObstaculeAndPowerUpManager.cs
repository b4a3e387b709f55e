/*
 * Raises difficulty in steps as this object moves along x. Every 5 seconds it compares the
 * distance covered since the cycle start with the next mark in an Inspector-set list. When that
 * mark is reached, it applies the mark's obstacle setup and power-up rate to eight spawners by
 * rewriting their minimum and maximum spawn distances. At most one mark is applied per check, in
 * array order, and once the list is used up the spawners keep their last settings.
 * OnUnlockGameModes restarts the list from the current position.
 */
using UnityEngine;

/// <summary>
/// One distance mark: once that far is covered, the obstacle setup and power-up rate listed here
/// are applied.
/// </summary>
[System.Serializable]
public class ObstaculesPowerUpsMarksArray
{
    /// <summary>
    /// Balance gives all four obstacle spawners the same range. Each Hard setup gives one side's
    /// low and high spawners their own hard ranges, while the other side stays balanced.
    /// </summary>
    public enum ObstaculesSetup
    {
        Balance, LightLowHard, ShadowLowHard
    }
    public enum PowerUpSpawnRate
    {
        Low, Medium, High
    }

    /// <summary>
    /// Measured from oldCycleDist, not from world x. Only the mark at the current index is
    /// compared, so a mark can apply only after all earlier ones.
    /// </summary>
    public float distOfTheMark;
    public ObstaculesSetup obstaculesSetup;
    public PowerUpSpawnRate powerUpSetup;

}

public class ObstaculeAndPowerUpManager : MonoBehaviour
{
    public Spawner lightObsSpawnerLow;
    public Spawner lightObsSpawnerHigh;
    public Spawner shadowObsSpawnerLow;
    public Spawner shadowObsSpawnerHigh;
    public Spawner extraJumpLightSpawnerHigh;
    public Spawner extraJumpLightSpawnerLow;
    public Spawner extraJumpShadowSpawnerLow;
    public Spawner extraJumpShadowSpawnerHigh;

    public float obsBalanceMinDist;
    public float obsBalanceMaxDist;
    [Tooltip("A dist minima dos obstaculos inferiores qd tiver no modo Dificil Embaixo")]
    public float obsHardLowMinDist;
    [Tooltip("A dist maxima dos obstaculos inferiores qd tiver no modo Dificil Embaixo")]
    public float obsHardLowMaxDist;
    [Tooltip("A dist minima dos obstaculos superiores qd tiver no modo Dificil Embaixo")]
    public float obsHardHighMinDist;
    [Tooltip("A dist maxima dos obstaculos superiores qd tiver no modo Dificil Embaixo")]
    public float obsHardHighMaxDist;

    /// <summary>
    /// Each rate picks one of these three pairs and applies it to all four extra-jump spawners.
    /// </summary>
    public float powerUpLowMinDist;
    public float powerUpLowMaxDist;
    public float powerUpMediumMinDist;
    public float powerUpMediumMaxDist;
    public float powerUpHighMinDist;
    public float powerUpHighMaxDist;



    public ObstaculesPowerUpsMarksArray[] obstaculesPowerUpsMarksArray;

    /// <summary>
    /// Index of the next mark to apply. It only increases, except when OnUnlockGameModes resets it
    /// to 0.
    /// </summary>
    private int obstaculesPowerUpsMarkLvl;

    /// <summary>
    /// x position where the current cycle began. It is 0 until OnUnlockGameModes sets it, so the
    /// first cycle measures from world x 0.
    /// </summary>
    private float oldCycleDist;


    /// <summary>
    /// Starts the polling loop, which then keeps rescheduling itself.
    /// </summary>
    private void OnBothPlayersReady()
    {
        CheckNewObstaculesPowerUpMark();
    }

    /// <summary>
    /// For example, with mark 0 at 50 and oldCycleDist 0, x of 48 at one check and 62 at the next
    /// means the mark is applied at the second check, up to 5 seconds after it was passed.
    /// </summary>
    private void CheckNewObstaculesPowerUpMark()
    {
        if (obstaculesPowerUpsMarkLvl < obstaculesPowerUpsMarksArray.Length)
        {
            if (transform.position.x - oldCycleDist >= obstaculesPowerUpsMarksArray[obstaculesPowerUpsMarkLvl].distOfTheMark)
                ChangeBehaviourOfObstaculeAndPowerUpsSpawners();
        }

        // Rescheduling is unconditional, even after the last mark, so a reset by OnUnlockGameModes
        // resumes checking without a new start.
        Invoke("CheckNewObstaculesPowerUpMark", 5);
    }

    /// <summary>
    /// Reads the current mark, applies both of its setups, then advances the index, so each mark is
    /// applied once per cycle.
    /// </summary>
    private void ChangeBehaviourOfObstaculeAndPowerUpsSpawners()
    {
        switch (obstaculesPowerUpsMarksArray[obstaculesPowerUpsMarkLvl].obstaculesSetup)
        {
            case ObstaculesPowerUpsMarksArray.ObstaculesSetup.Balance:
                lightObsSpawnerLow.minDistance = obsBalanceMinDist;
                lightObsSpawnerLow.maxDistance = obsBalanceMaxDist;

                lightObsSpawnerHigh.minDistance = obsBalanceMinDist;
                lightObsSpawnerHigh.maxDistance = obsBalanceMaxDist;

                shadowObsSpawnerLow.minDistance = obsBalanceMinDist;
                shadowObsSpawnerLow.maxDistance = obsBalanceMaxDist;

                shadowObsSpawnerHigh.minDistance = obsBalanceMinDist;
                shadowObsSpawnerHigh.maxDistance = obsBalanceMaxDist;

                break;
            // Hard ranges go to the light spawners here, and ShadowLowHard mirrors this for the
            // shadow spawners.
            case ObstaculesPowerUpsMarksArray.ObstaculesSetup.LightLowHard:
                lightObsSpawnerLow.minDistance = obsHardLowMinDist;
                lightObsSpawnerLow.maxDistance = obsHardLowMaxDist;

                lightObsSpawnerHigh.minDistance = obsHardHighMinDist;
                lightObsSpawnerHigh.maxDistance = obsHardHighMaxDist;

                shadowObsSpawnerLow.minDistance = obsBalanceMinDist;
                shadowObsSpawnerLow.maxDistance = obsBalanceMaxDist;

                shadowObsSpawnerHigh.minDistance = obsBalanceMinDist;
                shadowObsSpawnerHigh.maxDistance = obsBalanceMaxDist;
                break;
            case ObstaculesPowerUpsMarksArray.ObstaculesSetup.ShadowLowHard:
                lightObsSpawnerLow.minDistance = obsBalanceMinDist;
                lightObsSpawnerLow.maxDistance = obsBalanceMaxDist;

                lightObsSpawnerHigh.minDistance = obsBalanceMinDist;
                lightObsSpawnerHigh.maxDistance = obsBalanceMaxDist;

                shadowObsSpawnerLow.minDistance = obsHardLowMinDist;
                shadowObsSpawnerLow.maxDistance = obsHardLowMaxDist;

                shadowObsSpawnerHigh.minDistance = obsHardHighMinDist;
                shadowObsSpawnerHigh.maxDistance = obsHardHighMaxDist;
                break;
        }

        switch (obstaculesPowerUpsMarksArray[obstaculesPowerUpsMarkLvl].powerUpSetup)
        {
            case ObstaculesPowerUpsMarksArray.PowerUpSpawnRate.Low:
                extraJumpLightSpawnerHigh.minDistance = powerUpLowMinDist;
                extraJumpLightSpawnerHigh.maxDistance = powerUpLowMaxDist;

                extraJumpLightSpawnerLow.minDistance = powerUpLowMinDist;
                extraJumpLightSpawnerLow.maxDistance = powerUpLowMaxDist;

                extraJumpShadowSpawnerLow.minDistance = powerUpLowMinDist;
                extraJumpShadowSpawnerLow.maxDistance = powerUpLowMaxDist;

                extraJumpShadowSpawnerHigh.minDistance = powerUpLowMinDist;
                extraJumpShadowSpawnerHigh.maxDistance = powerUpLowMaxDist;
                break;
            case ObstaculesPowerUpsMarksArray.PowerUpSpawnRate.Medium:
                extraJumpLightSpawnerHigh.minDistance = powerUpMediumMinDist;
                extraJumpLightSpawnerHigh.maxDistance = powerUpMediumMaxDist;

                extraJumpLightSpawnerLow.minDistance = powerUpMediumMinDist;
                extraJumpLightSpawnerLow.maxDistance = powerUpMediumMaxDist;

                extraJumpShadowSpawnerLow.minDistance = powerUpMediumMinDist;
                extraJumpShadowSpawnerLow.maxDistance = powerUpMediumMaxDist;

                extraJumpShadowSpawnerHigh.minDistance = powerUpMediumMinDist;
                extraJumpShadowSpawnerHigh.maxDistance = powerUpMediumMaxDist;
                break;
            case ObstaculesPowerUpsMarksArray.PowerUpSpawnRate.High:
                extraJumpLightSpawnerHigh.minDistance = powerUpHighMinDist;
                extraJumpLightSpawnerHigh.maxDistance = powerUpHighMaxDist;

                extraJumpLightSpawnerLow.minDistance = powerUpHighMinDist;
                extraJumpLightSpawnerLow.maxDistance = powerUpHighMaxDist;

                extraJumpShadowSpawnerLow.minDistance = powerUpHighMinDist;
                extraJumpShadowSpawnerLow.maxDistance = powerUpHighMaxDist;

                extraJumpShadowSpawnerHigh.minDistance = powerUpHighMinDist;
                extraJumpShadowSpawnerHigh.maxDistance = powerUpHighMaxDist;
                break;
        }

        // Advancing last makes the next check compare against the following mark.
        obstaculesPowerUpsMarkLvl++;
    }

    /// <summary>
    /// Starts a new cycle: distance is now measured from the current x, and marks are applied again
    /// from the first.
    /// </summary>
    public void OnUnlockGameModes()
    {
        oldCycleDist = transform.position.x;
        obstaculesPowerUpsMarkLvl = 0;
    }
}
