namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// The SQL transformation's operating mode.
/// </summary>
public enum SqlTransformMode
{
    /// <summary>Executes a fixed SQL query.</summary>
    Query = 0,

    /// <summary>
    /// Executes a SQL script.
    /// </summary>
    Script,
}
