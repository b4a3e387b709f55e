using UnityEngine;

/// <summary>
/// One of the two runners: keeps its score and ends the game when it touches an obstacle.
/// </summary>
public class Player : MonoBehaviour
{
    [HideInInspector]
    public float thisPlayerScore;

    private GameManager gameManager;

    private void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<Obstacule>() && gameManager.isGameOver == false)
            gameManager.GameOver();
    }
}
