/*
 * Scrolls a RawImage's texture by shifting its UV rect offset each frame at the set speeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollingRawImage : MonoBehaviour
{
    public float horizontalSpeed;
    public float verticalSpeed;
    private RawImage myRawImage;

    public void Start()
    {
        myRawImage = GetComponent<RawImage>();
    }

    public void Update()
    {
        Rect uvRect = myRawImage.uvRect;
        uvRect.x -= Time.deltaTime * horizontalSpeed;
        uvRect.y -= Time.deltaTime * verticalSpeed;
        // An offset wraps back to 0 once it reaches ±1, a full texture width. For a repeating
        // texture the picture looks the same while the value stays small.
        if (uvRect.x <= -1f || uvRect.x >= 1f)
        {
            uvRect.x = 0;
        }

        if (uvRect.y <= -1f || uvRect.y >= 1f)
        {
            uvRect.y = 0;

        }
        myRawImage.uvRect = uvRect;
    }

}
