/*
 * Audio formats a stream can have, with Unknown for any other format.
 */
using UnityEngine;

namespace YoutubeLight
{
    public enum AudioType
    {
        Aac,
        Mp3,
        Vorbis,
        Unknown
    }
}
