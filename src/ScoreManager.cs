using UnityEngine;

/// <summary>
/// While scoreIncreasing, both players' scores grow with the distance they run.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    [HideInInspector]
    public float speedOfPlayers;
    [HideInInspector]
    public bool scoreIncreasing;

    private PlayersManager playersManager;

    private void Start()
    {
        playersManager = FindObjectOfType<PlayersManager>();
    }

    private void Update()
    {
        if (scoreIncreasing)
        {
            playersManager.playerLight.thisPlayerScore += speedOfPlayers * Time.deltaTime;
            playersManager.playerShadow.thisPlayerScore += speedOfPlayers * Time.deltaTime;
        }
    }
}
