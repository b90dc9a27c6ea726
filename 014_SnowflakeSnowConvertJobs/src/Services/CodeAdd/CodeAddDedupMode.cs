namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>How pre-existing registry rows for an incoming path are handled.</summary>
public enum CodeAddDedupMode
{
    /// <summary>
    /// KeepFirst keeps the earliest existing registry row for a path; None leaves existing rows as
    /// they are.
    /// </summary>
    None,
    KeepFirst
}
