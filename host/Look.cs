// The host's `look` command: what the phone's screen shows, one active object a line.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;
using Vuforia;

namespace Host
{
    /// <summary>
    /// Builds a text picture of the live scene. Screen writes a header line, then walks each root
    /// from Roots depth first. Parts describes every active object, and each object with anything
    /// to report gets one line of its own.
    /// </summary>
    public static class Look
    {
        public static IEnumerable<GameObject> Roots()
        {
            List<GameObject> roots = SceneManager.GetActiveScene().GetRootGameObjects().ToList();
            // Starts from the active scene's roots, then adds any other parentless object found,
            // such as the EventSystem that Host.InFrame keeps with DontDestroyOnLoad. Contains
            // keeps an object from being listed twice.
            foreach (Transform t in Object.FindObjectsOfType<Transform>())
                if (t.parent == null && !roots.Contains(t.gameObject))
                    roots.Add(t.gameObject);
            return roots;
        }

        public static string PathOf(GameObject go)
        {
            string path = go.name;
            // Prepends each ancestor's name, so a Back button under Settings under Canvas gives
            // Canvas/Settings/Back. Host.Find splits paths of exactly this form, so the two must
            // agree.
            for (Transform t = go.transform.parent; t != null; t = t.parent)
                path = t.name + "/" + path;
            return path;
        }

        public static string Screen()
        {
            StringBuilder text = new StringBuilder();
            // Time.time goes through F, so 12.3456 s prints as 12.35 s.
            text.Append("Scene " + SceneManager.GetActiveScene().name + " at " + F(Time.time) + " s");
            // A null InView is reported as no trigger; otherwise its text follows.
            text.Append(StandInCamera.InView != null ? ", the camera sees " + StandInCamera.InView : ", the camera sees no trigger");
            foreach (GameObject root in Roots())
                Walk(root, text);
            return text.ToString();
        }

        static void Walk(GameObject go, StringBuilder text)
        {
            // activeInHierarchy is false for an inactive object and for every descendant of one,
            // so returning here drops the whole subtree.
            if (!go.activeInHierarchy)
                return;
            Canvas canvas = go.GetComponent<Canvas>();
            // A disabled Canvas is reported only as "canvas off", and the return below stops its
            // children from being walked. The UpdateCanvas built in MainScene starts this way.
            List<string> parts = canvas != null && !canvas.enabled ? new List<string> { "canvas off" } : Parts(go);
            // Objects with no reportable parts add no line, so bare containers such as Controls or
            // Viewport stay out of the output while their children still appear.
            if (parts.Count > 0)
                text.Append("\n" + PathOf(go) + ": " + string.Join("; ", parts));
            if (canvas != null && !canvas.enabled)
                return;
            foreach (Transform child in go.transform)
                Walk(child.gameObject, text);
        }

        static string F(float value) { return value.ToString("0.##", CultureInfo.InvariantCulture); }

        static string Size(Texture texture) { return texture == null ? "none" : texture.width + "x" + texture.height; }

        static List<string> Parts(GameObject go)
        {
            List<string> parts = new List<string>();
            // Each component yields at most one part, from the first case whose type and guard
            // match. A Transform, a disabled Image or any other unmatched component adds nothing.
            foreach (Component c in go.GetComponents<Component>())
            {
                switch (c)
                {
                    case Renderer r when r.enabled:
                        Material m = r.sharedMaterial;
                        // Example: the Video model has material "Video", and with no texture and a
                        // local rotation of (0, 180, 0) it reads "mesh Video turned (0, 180, 0)".
                        // " (Instance)" is stripped from material names.
                        parts.Add("mesh" + (m == null ? "" : (m.name != "" ? " " + m.name.Replace(" (Instance)", "") : "") + (m.mainTexture != null ? " texture " + Size(m.mainTexture) : "") + (m.color.a < 1f ? " alpha " + F(m.color.a) : "")) + Place(go.transform));
                        break;
                    case Image image when image.enabled:
                        // The sprite's rect size is printed. The fill is shown only below 1, and
                        // Tint adds nothing for white.
                        parts.Add("image" + (image.sprite != null ? (image.sprite.name != "" ? " " + image.sprite.name : "") + " " + F(image.sprite.rect.width) + "x" + F(image.sprite.rect.height) : "") + (image.fillAmount < 1f ? " fill " + F(image.fillAmount) : "") + Tint(image.color));
                        break;
                    case RawImage raw when raw.enabled:
                        parts.Add("texture " + Size(raw.texture) + (raw.color.a < 1f ? " alpha " + F(raw.color.a) : ""));
                        break;
                    // Labels that are empty or only whitespace are skipped, which hides the
                    // Library caption created as a single space. Newlines are escaped so each
                    // object stays on one line.
                    case Text label when label.enabled && label.text.Trim() != "":
                        parts.Add("text \"" + label.text.Replace("\n", "\\n") + "\"" + Tint(label.color));
                        break;
                    case Button button:
                        // Applies the same two checks as Host.Click, so "button (cannot be
                        // pressed)" predicts the error a click would give.
                        parts.Add(button.isActiveAndEnabled && button.interactable ? "button" : "button (cannot be pressed)");
                        break;
                    case InputField input:
                        parts.Add("input \"" + input.text + "\"");
                        break;
                    case Slider slider:
                        parts.Add("slider " + F(slider.value) + (slider.enabled ? "" : " (locked)"));
                        break;
                    case Dropdown dropdown:
                        // Shows the chosen option's text, or the bare index when it lies past the
                        // end of the option list.
                        parts.Add("dropdown " + (dropdown.value < dropdown.options.Count ? dropdown.options[dropdown.value].text : dropdown.value.ToString()));
                        break;
                    case ScrollRect scroll:
                        parts.Add("scroll " + F(scroll.normalizedPosition.x) + "," + F(scroll.normalizedPosition.y) + " " + scroll.movementType.ToString().ToLowerInvariant());
                        break;
                    // Only an enabled source that is playing a clip is listed, e.g. "sound playing
                    // 1.5/3 s". A clip with an empty name leaves the name out.
                    case AudioSource source when source.enabled && source.isPlaying && source.clip != null:
                        parts.Add("sound " + (source.clip.name != "" ? source.clip.name + " " : "") + "playing " + F(source.time) + "/" + F(source.clip.length) + " s" + (source.volume < 1f ? " volume " + F(source.volume) : ""));
                        break;
                    case Animation animation when animation.enabled && animation.playingState != null:
                        parts.Add("animation " + animation.playingState);
                        break;
                    case Animator animator when animator.enabled && animator.trueBools.Count > 0:
                        parts.Add("animator " + string.Join(" ", animator.trueBools));
                        break;
                    case VideoPlayer video when video.enabled && !string.IsNullOrEmpty(video.url):
                        // Playing wins over prepared: a prepared player that is not playing reads
                        // "paused", and an unprepared one reads "preparing".
                        parts.Add("video " + video.url + (video.isPlaying ? " playing " + F((float)video.time) + " s" : video.isPrepared ? " paused" : " preparing"));
                        break;
                }
            }
            return parts;
        }

        static string Place(Transform t)
        {
            // Position, rotation and scale are each printed only when they differ from their
            // default, so an untouched transform adds nothing.
            string place = t.localPosition != Vector3.zero ? " at " + V(t.localPosition) : "";
            place += t.localEulerAngles != Vector3.zero ? " turned " + V(t.localEulerAngles) : "";
            return place + (t.localScale != Vector3.one ? " scaled " + V(t.localScale) : "");
        }

        static string V(Vector3 v) { return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")"; }

        /// <summary>
        /// Clamps to 0..1 before scaling, so each channel becomes two hex digits from 00 to FF.
        /// </summary>
        static string Hex(float channel) { return Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f).ToString("X2"); }

        static string Tint(Color color)
        {
            if (color == Color.white)
                return "";
            // Example: Color(1, 0, 0, 0.5) gives " colour #FF0000 alpha 0.5". Pure white returns
            // an empty string, so default-coloured widgets stay short.
            return " colour #" + Hex(color.r) + Hex(color.g) + Hex(color.b) + (color.a < 1f ? " alpha " + F(color.a) : "");
        }
    }
}
