namespace Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;

/// <summary>
/// Which piece of source connectivity flagged a source-load failure.
/// </summary>
public enum SourceConnectionPart
{
    /// <summary>The driver manager layer.</summary>
    DriverManager,

    /// <summary>The driver.</summary>
    Driver,

    /// <summary>The connection to the source host.</summary>
    Connection
}
