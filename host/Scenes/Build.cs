// The host's scene-building helpers: objects, UI widgets and blank placeholder art.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// The GameObject constructor adds the components. SetParent with worldPositionStays false
        /// keeps the new object's local transform at its defaults under the parent.
        /// </summary>
        static GameObject Make(string name, Transform parent, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            if (parent != null)
                go.transform.SetParent(parent, false);
            return go;
        }

        static GameObject UI(string name, Transform parent, params Type[] components)
        {
            // RectTransform goes first in the component list, ahead of any UI components passed
            // in.
            return Make(name, parent, new[] { typeof(RectTransform) }.Concat(components).ToArray());
        }

        static T Add<T>(GameObject go) where T : Component
        {
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Returns its argument so that creating and deactivating an object fit in one expression.
        /// </summary>
        static GameObject Off(GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        static Text Label(string name, Transform parent, string text)
        {
            Text label = Add<Text>(UI(name, parent));
            label.text = text;
            return label;
        }

        static Button Btn(string name, Transform parent, UnityAction onClick, string label = null)
        {
            GameObject go = UI(name, parent, typeof(Image));
            // The sprite is named after the button, so Look reports a Back button as "image Back
            // 64x64; button".
            go.GetComponent<Image>().sprite = Art(name);
            Button button = Add<Button>(go);
            if (onClick != null)
                button.onClick.AddListener(onClick);
            if (label != null)
                Label("Text", go.transform, label);
            return button;
        }

        static RawImage View(string name, Transform parent)
        {
            return Add<RawImage>(Off(UI(name, parent)));
        }

        static GameObject Model(string name, Transform parent, params Type[] components)
        {
            // Every 3D model gets a BoxCollider so the tap command can reach it, plus a material
            // named after it, and it starts inactive.
            GameObject go = Make(name, parent, new[] { typeof(MeshRenderer), typeof(BoxCollider) }.Concat(components).ToArray());
            go.GetComponent<MeshRenderer>().sharedMaterial = Mat(name);
            return Off(go);
        }

        static GameObject Spinner(string name, Transform parent)
        {
            GameObject go = Off(UI(name, parent, typeof(Image)));
            go.GetComponent<Image>().sprite = Art("loader");
            return go;
        }

        static Sprite Art(string name, int width = 64, int height = 64)
        {
            // Blank texture of the given size with a centred pivot; this size is what Look prints
            // for the sprite.
            Sprite sprite = Sprite.Create(new Texture2D(width, height), new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        static Sprite[] Frames(string name, int count)
        {
            // Names count from 1, so Frames("wave", 4) gives wave1 to wave4.
            return Enumerable.Range(1, count).Select(i => Art(name + i)).ToArray();
        }

        static Material Mat(string name)
        {
            return new Material(Shader.Find("Standard")) { name = name };
        }

        static AudioClip Tone(string name, float seconds, float hertz)
        {
            // Mono clip at 22050 samples a second with amplitude 0.5; 3 s at 330 Hz gives 66150
            // samples.
            int rate = 22050, count = (int)(seconds * rate);
            AudioClip clip = AudioClip.Create(name, count, 1, rate, false);
            clip.SetData(Enumerable.Range(0, count).Select(i => 0.5f * Mathf.Sin(2f * Mathf.PI * hertz * i / rate)).ToArray(), 0);
            return clip;
        }

        static AnimationClip Clip(string name, float length)
        {
            return new AnimationClip { name = name, length = length };
        }

        static GameObject Canvas(string name, Transform parent = null)
        {
            GameObject go = UI(name, parent, typeof(Canvas), typeof(CanvasScaler));
            // Portrait reference size for the scaler.
            go.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 1920);
            return go;
        }
    }
}
