namespace Snowflake.SnowConvert.Dtsx.Tools;



public static class SsisEtlDecorations
{
    /// <summary>
    /// This is a fixed key. Anything stored under it is found only through this exact value, so
    /// changing it orphans decorations already recorded.
    /// </summary>
    public const long ConnectionManagerDatabaseNameKey = 639040974284104370L;

    /// <summary>The reason a package could not be read, saved on the root of the empty package that stands for it.</summary>
    public const long LoadFailureReasonKey = 639040974284104371L;
}
