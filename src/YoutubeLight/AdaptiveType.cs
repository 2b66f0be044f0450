/*
 * Marks whether an adaptive stream carries audio, video, or neither.
 */
using UnityEngine;

namespace YoutubeLight
{
    public enum AdaptiveType
    {
        None,
        Audio,
        Video
    }
}
