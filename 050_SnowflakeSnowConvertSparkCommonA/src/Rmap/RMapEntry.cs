/*
 * Immutable row of a map: a keyword, the full name it stands for, and whether it is supported.
 */
namespace Snowflake.SnowConvert.SparkCommon.Assessment.Rmap;

public class RMapEntry
{
    public RMapEntry(string keyword, string fullname, bool supported)
    {
        Keyword = keyword;
        Fullname = fullname;
        Supported = supported;
    }

    public string Keyword { get; }
    public string Fullname { get; }
    public bool Supported { get; }
}
