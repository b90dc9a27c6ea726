namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>Reason a procedure cannot be tested.</summary>
internal enum UntestableReason
{
    /// <summary>
    /// This is currently the only reason, so every untestable classification carries this value.
    /// </summary>
    ExternalDataSourceLoader,
}
