/*
 * Base for scene-persistent singletons. Instance returns the registered component if there is one,
 * otherwise finds one in the scene, and otherwise creates a GameObject named after T and adds T to
 * it. Awake registers the first instance and keeps it across scene loads, destroys later copies,
 * and deletes the "localMarkers" folder under persistentDataPath.
 */
using UnityEngine;

public class GenericSingletonClass<T> : MonoBehaviour where T : Component
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();

                if (instance == null)
                {
                    GameObject obj = new GameObject();
                    obj.name = typeof(T).Name;
                    instance = obj.AddComponent<T>();
                }
            }
            return instance;
        }
    }

    public virtual void Awake()
    {
        if (instance == null || instance == this)
        {
            instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Debug.LogError("No Instance" + gameObject.name);
            Destroy(gameObject);
        }

        // This runs on every Awake, including for a copy being destroyed, because Destroy takes
        // effect only at the end of the frame.
        if (System.IO.Directory.Exists(Application.persistentDataPath + "/localMarkers"))
        {
            string path = Application.persistentDataPath + "/localMarkers";
            System.IO.Directory.Delete(path, true);
        }
    }
}
