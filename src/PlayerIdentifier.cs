using UnityEngine;

/// <summary>
/// Shows each player which character is theirs once they press start, then moves the texts to
/// their places for the run.
/// </summary>
public class PlayerIdentifier : MonoBehaviour
{
    public GameObject lightIdentifierText;
    public GameObject shadowIdentifierText;
    public Vector3 lightTextFinalPlace;
    public Vector3 shadowTextFinalPlace;

    public void StartButtonLightPressed()
    {
        lightIdentifierText.SetActive(true);
    }

    public void StartButtonShadowPressed()
    {
        shadowIdentifierText.SetActive(true);
    }

    public void MoveIndentifierTextsToFinalPlace()
    {
        lightIdentifierText.transform.position = lightTextFinalPlace;
        shadowIdentifierText.transform.position = shadowTextFinalPlace;
    }
}
