using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

/// <summary>
/// Seam contract between the shared variable visits and their owning contexts.
/// </summary>
public interface IContextWithVariables
{
    /// <summary>
    /// Settable so a visit can replace the complete definition list.
    /// </summary>
    IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; set; }

    /// <summary>
    /// Variables and Parameters are read-only views taken from the definitions.
    /// </summary>
    IEnumerable<EtlVariableDefinition> Variables { get; }

    IEnumerable<EtlVariableDefinition> Parameters { get; }

    /// <summary>
    /// Settable; holds the statements produced for the variables.
    /// </summary>
    IEnumerable<ISqlStatement> VariableStatements { get; set; }
}
