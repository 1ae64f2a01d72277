/*
 * A pooled floating text label. Spawn marks it alive, activates it, styles its TextMeshPro from a
 * StampInfo and starts a coroutine. The coroutine raises and grows the label over growTime, fades
 * its alpha over fadeTime, then clears isAlive and deactivates it. Positions pass through
 * TranslatePos, which maps a world point onto the UI camera when one is set. StampInfo carries the
 * style and timing, and Copy duplicates its fields, sharing the font and material references.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Velsazo;
using static Velsazo.VoHelp;

public class VoStamp : MonoBehaviour
{
    public bool isAlive;
    public Camera worldCam, uiCam;
    TextMeshPro _text;
    /// <summary>
    /// Fetched lazily and cached, so the manager can set the text before Spawn runs.
    /// </summary>
    public TextMeshPro text
    {
        get
        {
            if (_text == null)
                _text = GetComponent<TextMeshPro>();
            return _text;
        }
    }

    public void Spawn(Vector3 pos, Color color, StampInfo info)
    {
        isAlive = true;
        gameObject.SetActive(true);
        transform.position = TranslatePos(pos);

        text.font = info.font;
        text.sortingOrder = info.sortOrder;
        text.sortingLayerID = SortingLayer.NameToID(info.sortingLayer);
        text.fontSize = info.fontSize;
        text.color = color;
        if (info.fontMaterial != null)
            text.fontSharedMaterial = info.fontMaterial;

        StartCoroutine(Float(pos, color, info));
    }

    IEnumerator Float(Vector3 pos, Color color, StampInfo info)
    {
        var t = 0f;
        // With growTime at or below zero this loop never runs, so scale and position keep their
        // earlier values.
        while (t < info.growTime)
        {
            // Recomputed every frame so the label follows the world point while cameras move.
            var realPos = TranslatePos(pos);

            t += Time.deltaTime;
            var p = SmoothOut(Mathf.Clamp01(t / info.growTime));
            transform.position = Vector3.Lerp(realPos, realPos + Vector3.up * info.moveDist, p);
            // Scale rises with the eased progress, from near zero to 1.
            transform.localScale = Vector3.one * p;

            yield return null;
        }

        t = 0f;
        // Position is not updated here, so the label holds its last growth-phase spot while
        // fading.
        while (t < info.fadeTime)
        {
            t += Time.deltaTime;
            var p = Mathf.Clamp01(t / info.fadeTime);
            // 1 - p falls from 1 to 0; with fadeTime 1 and t 0.25 the value passed with the
            // original color is 0.75.
            text.color = Alpha(color, 1 - p);

            yield return null;
        }

        // Clearing this lets VoStampManager hand the label out again.
        isAlive = false;
        gameObject.SetActive(false);
    }

    Vector3 TranslatePos(Vector3 pos)
    {
        if (uiCam == null)
            return pos;

        /// Translate to a screen point then from that point
        /// to a world position
        var screenPoint = worldCam.WorldToScreenPoint(pos);
        // The screen point's z holds depth from the world camera, and one more unit is added
        // before unprojecting through the UI camera; worldCam must be set whenever uiCam is.
        return uiCam.ScreenToWorldPoint(screenPoint + Vector3.forward);
    }
}

[System.Serializable]
public class StampInfo
{
    public TMP_FontAsset font;
    public Material fontMaterial;
    /// <summary>
    /// Defaults are a 36 font size, 0.25 seconds of growth, 1 second of fade and a rise of 100
    /// units.
    /// </summary>
    public float fontSize = 36, growTime = 0.25f, fadeTime = 1, moveDist = 100;
    [SortingLayer]
    public string sortingLayer;
    public int sortOrder = 1000;

    public StampInfo Copy()
    {
        StampInfo info = new StampInfo();
        info.font = font;
        info.fontMaterial = fontMaterial;
        info.fontSize = fontSize;
        info.growTime = growTime;
        info.fadeTime = fadeTime;
        info.moveDist = moveDist;
        info.sortingLayer = sortingLayer;
        info.sortOrder = sortOrder;
        return info;
    }
}
