using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

/// <summary>
/// Mart query with the alias used for it in the final artifacts.
/// </summary>
public interface IMartQueryForDbt : ISqlQueryForDbt{
    /// <summary>
    /// The alias used to rename this mart query in the final artifacts
    /// </summary>
    public string Alias { get; }
}
