/*
 * Fades a full-screen UI Image's alpha with coroutines. It can also recolour the panel white or
 * black at zero alpha, or darken it from white to black. Start fades the panel in over one second.
 * FadeIn and FadeOut write alpha every frame and then snap it to the exact end value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Script to make a screen fade on and off
public class FadePanel : MonoBehaviour
{
	private Image panelImage;

	private void Awake()
	{
		var panelColor = GetComponent<Image>().color;
		panelColor.a = 1;
	}

	private void Start()
	{
		panelImage = GetComponent<Image>();
		FadeIn(1);
	}

	public void FadeIn(float fadeTime)
	{
		StartCoroutine(FadeInRoutine(fadeTime));
	}

	IEnumerator FadeInRoutine(float fadeTime)
	{
		// t starts at 0.01 and steps by frame time, so a fadeTime of 1 at 60 fps takes about 60
		// frames. A fadeTime at or below 0.01 skips the loop, and only the final alpha is set.
		for (float t = 0.01f; t < fadeTime; t += Time.deltaTime)
		{
			Color tempColor = panelImage.color;
			tempColor.a = 1 - (t / fadeTime);
			panelImage.color = tempColor;
			yield return null;
		}

		Color finalColor = panelImage.color;
		finalColor.a = 0f;
		panelImage.color = finalColor;
	}

	public void FadeOut(float fadeTime)
	{
		StartCoroutine(FadeOutRoutine(fadeTime));
	}

	IEnumerator FadeOutRoutine(float fadeTime)
	{
		for (float t = 0.01f; t < fadeTime; t += Time.deltaTime)
		{
			Color tempColor = panelImage.color;
			tempColor.a = t / fadeTime;
			panelImage.color = tempColor;
			yield return null;
		}
		Color finalColor = panelImage.color;
		finalColor.a = 1f;
		panelImage.color = finalColor;
	}

	public void ChangePanelToBlack()
    {
		// Alpha is left at 0 so that a following FadeOut ramps the panel up to the new colour.
		panelImage.color = new Color(0f, 0f, 0f, 0f);
	}

	public void ChangePanelToWhite()
	{
		panelImage.color = new Color(1f, 1f, 1f, 0f);
	}

	public void FadePanelFromWhiteToBlack(float fadeTime)
    {
        // Runs only when the panel matches opaque white, as left by ChangePanelToWhite followed by
        // a finished FadeOut.
        if (panelImage.color == Color.white)
            StartCoroutine(FadePanelFromWhiteToBlackRoutine(fadeTime));
    }
	IEnumerator FadePanelFromWhiteToBlackRoutine(float fadeTime)
	{
		for (float t = 0.01f; t < fadeTime; t += Time.deltaTime)
		{
			// RGB falls from 1 toward 0 while alpha is held at 1 by the three-argument Color
			// constructor.
			var currentRGB = 1- (t / fadeTime);
			panelImage.color = new Color(currentRGB, currentRGB, currentRGB);
			yield return null;
		}
	}
}
