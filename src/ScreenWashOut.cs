using UnityEngine;

/// <summary>
/// Clears the track of pickups, so that the unlocked mode starts on an empty track.
/// </summary>
public class ScreenWashOut : MonoBehaviour
{
    public void washOutScreen()
    {
        foreach (var item in FindObjectsOfType<ExtraJump>())
            item.gameObject.SetActive(false);
    }
}
