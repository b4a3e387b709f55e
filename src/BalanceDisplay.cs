/*
 * Swaps the sprite on both imbalance indicators to match the game mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class BalanceDisplay : MonoBehaviour
{
    public GameObject unballanceImageLight;
    public GameObject unballanceImageShadow;
    public Sprite unballanceVersusImage;
    public Sprite unballanceCoopImage;


    /// <summary>
    /// Modes 0 and 2 get the versus sprite and any other value gets the coop sprite. Both images
    /// always share one sprite.
    /// </summary>
    public void SetUnballanceImage(int gameMode)
    {
        if (gameMode == 0 || gameMode == 2)
        {
            unballanceImageLight.GetComponent<Image>().sprite = unballanceVersusImage;
            unballanceImageShadow.GetComponent<Image>().sprite = unballanceVersusImage;
        }
        else
        {
            unballanceImageLight.GetComponent<Image>().sprite = unballanceCoopImage;
            unballanceImageShadow.GetComponent<Image>().sprite = unballanceCoopImage;
        }
    }


}
