/*
 * Video formats a stream can have, with Unknown when none match.
 */
namespace YoutubeLight
{
    public enum VideoType
    {
        Mobile,
        Flash,
        Mp4,
        WebM,
        Unknown
    }
}
