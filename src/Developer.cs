/*
 * Editor context-menu actions that delete all PlayerPrefs keys or clear Unity's download cache
 * through Caching.ClearCache, logging each.
 */
using UnityEngine;

public class Developer : MonoBehaviour
{
    [ContextMenu("Clear PlayerPrefs")]
    public void ClearPlayerPrefs()
    {
        PlayerPrefs.DeleteAll();
        Debug.Log("PlayerPrefs Cleared!");
    }

    [ContextMenu("Clear Cache")]
    public void ClearCache()
    {
        Caching.ClearCache();
        Debug.Log("Cache Cleared!");
    }
}
