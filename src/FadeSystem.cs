/*
 * Shows a video on a mesh by using the video player's texture as the material's emission map, and
 * can fade the material's alpha from 0 to 1. On enable, a coroutine keeps the renderer hidden and
 * retries each frame until that texture exists. Disabling resets alpha for the next enable. Fade
 * progress lives in the shared component.fade.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Video;

public class FadeSystem : MonoBehaviour
{

    public FadeComponentData component;

    void OnEnable()
    {
        ResetAlpha();
        SetEmission(component.emission);

        if (component.useFade)
            StartCoroutine(FadeIn());
        else
            StartCoroutine(SetEmissionMap());
    }

    void OnDisable()
    {
        ResetAlpha();
    }

    void ResetAlpha()
    {
        // With fading, alpha starts at 0; without it, at 1, so the mesh shows fully opaque.
        component.fade = component.useFade == true ? 0 : 1;
        SetAlpha(component.fade);
    }

    void SetAlpha(float fade)
    {
        Color color = component.renderer.material.color;
        color.a = fade;
        component.renderer.material.color = color;
    }

    void SetEmission(float emission)
    {
        component.renderer.material.SetTexture("_EmissionMap", component.videoPlayer.texture);
        component.renderer.material.SetColor("_EmissionColor", new Color(emission, emission, emission));
    }

    IEnumerator FadeIn()
    {
        while (component.renderer.material.GetTexture("_EmissionMap") == null)
        {
            component.GetComponent<MeshRenderer>().enabled = false;
            SetEmission(component.emission);
            if (component.renderer.material.GetTexture("_EmissionMap") != null) { break; }
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        component.GetComponent<MeshRenderer>().enabled = true;

        while (component.fade < 1)
        {
            // Each step adds deltaTime times fadeSpeed, so the fade lasts about 1/fadeSpeed
            // seconds, e.g. 0.5 s at 2. A fadeSpeed of 0 or less never reaches 1.
            component.fade += Time.deltaTime * component.fadeSpeed;
            SetAlpha(component.fade);
            yield return new WaitForSeconds(0.01f);
        }
        SetAlpha(1f);
    }

    IEnumerator SetEmissionMap()
    {
        while (component.renderer.material.GetTexture("_EmissionMap") == null)
        {
            component.GetComponent<MeshRenderer>().enabled = false;
            SetEmission(component.emission);
            if (component.renderer.material.GetTexture("_EmissionMap") != null) { break; }
            yield return null;
        }

        // Without fading, playback jumps to 3 seconds once the texture is bound.
        component.GetComponent<VideoPlayer>().time = 3f;
        component.GetComponent<MeshRenderer>().enabled = true;
    }
}
