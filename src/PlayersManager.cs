using UnityEngine;

/// <summary>
/// Sits on the moving object that holds both players, and the spawners and managers that move with
/// them; holds what other scripts share about the two players.
/// </summary>
public class PlayersManager : MonoBehaviour
{
    public Player playerLight;
    public Player playerShadow;
    [HideInInspector]
    public Animator lightAnimator, shadowAnimator;
    public AudioSource tiredBreathAudioSource;

    //Set by the animation events of AnimHelperScript
    [HideInInspector]
    public bool isRollInAction, isDiveInAction, isSecondJumpRequested;

    private void Awake()
    {
        lightAnimator = playerLight.GetComponentInChildren<Animator>();
        shadowAnimator = playerShadow.GetComponentInChildren<Animator>();
    }

    /// <summary>
    /// Lets this object and everything under it know that the run has begun.
    /// </summary>
    public void BothPlayersReady()
    {
        BroadcastMessage("OnBothPlayersReady");
    }
}
