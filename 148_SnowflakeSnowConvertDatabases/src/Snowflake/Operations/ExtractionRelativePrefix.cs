namespace Snowflake.SnowConvert.Databases.Snowflake.Operations;

public static class ExtractionRelativePrefix
{
    /// <summary>
    /// Marker at the start of an expected path flags it as relative to the extraction stage.
    /// </summary>
    public const string Marker = "*/";

    public static string Format(string path) => Marker + path;

    public static bool IsMarked(string expected) => expected.StartsWith(Marker, StringComparison.Ordinal);

    public static string StageUrlSuffix(string expected) => expected[Marker.IndexOf('/')..];
}
