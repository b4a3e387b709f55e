/*
 * When a player enters this trigger, it overrides the settings of up to fourteen spawners, each
 * described by a SpawnModifier set in the Inspector. A modifier can swap a spawner's pool and its
 * minimum or maximum spawn distance. Fields left at null or 0 keep the spawner's current value.
 * Nothing is changed once the game is over.
 */
using UnityEngine;

/// <summary>
/// One override: the target spawner plus an optional new pool and new distances, where null or 0
/// means keep the current value.
/// </summary>
[System.Serializable]
public class SpawnModifier
{
    public Spawner thisSpawner;
    public ObjectPooler newSpawnerPooler;
    public int newMinDistance = 0;
    public int newMaxDistance = 0;
}

public class BehaviourTriggerScript : MonoBehaviour
{
    private PlayerSpeedManager playerSpeedManager;
    private GameManager gameManager;
    public SpawnModifier ObstaculesLightHighModifier;
    public SpawnModifier ObstaculesLightLowModifier;
    public SpawnModifier ObstaculesShadowHighModifier;
    public SpawnModifier ObstaculesShadowLowModifier;
    public SpawnModifier ExtraJumpLightHighModifier;
    public SpawnModifier ExtraJumpLightLowModifier;
    public SpawnModifier ExtraJumpShadowHighModifier;
    public SpawnModifier ExtraJumpShadowLowModifier;
    public SpawnModifier BackGround1GrassModifier;
    public SpawnModifier BackGround1BushModifier;
    public SpawnModifier BackGround1Modifier;
    public SpawnModifier BackGround2Modifier;
    public SpawnModifier BackGround3Modifier;
    public SpawnModifier LightBeamModifier;






    private void Start()
    {
        playerSpeedManager = FindObjectOfType<PlayerSpeedManager>();
        gameManager = FindObjectOfType<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only colliders with a PlayersManager on themselves or a parent count, so other objects
        // passing through leave the spawners unchanged.
        if (!collision.GetComponentInParent<PlayersManager>() || gameManager.isGameOver == true)
            return;


        CheckNewSpawnConfig(ObstaculesLightHighModifier);
        CheckNewSpawnConfig(ObstaculesLightLowModifier);
        CheckNewSpawnConfig(ObstaculesShadowHighModifier);
        CheckNewSpawnConfig(ObstaculesShadowLowModifier);
        CheckNewSpawnConfig(ExtraJumpLightHighModifier);
        CheckNewSpawnConfig(ExtraJumpLightLowModifier);
        CheckNewSpawnConfig(ExtraJumpShadowHighModifier);
        CheckNewSpawnConfig(ExtraJumpShadowLowModifier);
        CheckNewSpawnConfig(BackGround1GrassModifier);
        CheckNewSpawnConfig(BackGround1BushModifier);
        CheckNewSpawnConfig(BackGround1Modifier);
        CheckNewSpawnConfig(BackGround2Modifier);
        CheckNewSpawnConfig(BackGround3Modifier);
        CheckNewSpawnConfig(LightBeamModifier);
    }

    /// <summary>
    /// Each field is applied on its own, so a modifier can change only the pool, only one distance,
    /// or any mix. thisSpawner is dereferenced only when at least one override is set. A distance
    /// of 0 can never be written through a modifier, because 0 means keep.
    /// </summary>
    private void CheckNewSpawnConfig(SpawnModifier thisSpawnModifier)
    {
        if (thisSpawnModifier.newSpawnerPooler != null)
            thisSpawnModifier.thisSpawner.thisSpawnerPooler = thisSpawnModifier.newSpawnerPooler;

        if (thisSpawnModifier.newMinDistance != 0)
            thisSpawnModifier.thisSpawner.minDistance = thisSpawnModifier.newMinDistance;

        if (thisSpawnModifier.newMaxDistance != 0)
            thisSpawnModifier.thisSpawner.maxDistance = thisSpawnModifier.newMaxDistance;

    }



}
