/*
 * A singleton pool of stamps. Stamp takes a free stamp or creates one, sets its text and cameras,
 * then spawns it. Reuse depends on isAlive, which each stamp clears after fading, and the pool
 * only grows.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Velsazo;
using static Velsazo.VoHelp;

public class VoStampManager : SingletonManager<VoStampManager>
{
    List<VoStamp> stamps = new List<VoStamp>();

    public void Stamp(string text, Color color, Vector3 position, StampInfo info, Camera worldCam = null, Camera uiCam = null)
    {
        VoStamp stamp = GetNextStamp();
        stamp.text.text = text;
        stamp.worldCam = worldCam;
        stamp.uiCam = uiCam;

        stamp.Spawn(position, color, info);
    }

    private VoStamp GetNextStamp()
    {
        // A linear scan returns the first stamp that is not alive.
        foreach (VoStamp stamp in stamps)
        {
            if (!stamp.isAlive)
                return stamp;
        }

        GameObject go = new GameObject("Stamp", typeof(VoStamp), typeof(TextMeshPro));
        VoStamp newStamp = go.GetComponent<VoStamp>();
        stamps.Add(newStamp);
        // These text settings are applied once at creation, since Spawn does not set them again.
        newStamp.text.isOrthographic = true;
        newStamp.text.alignment = TextAlignmentOptions.Center;
        newStamp.text.enableWordWrapping = false;
        go.transform.SetParent(transform);

        return newStamp;
    }
}
