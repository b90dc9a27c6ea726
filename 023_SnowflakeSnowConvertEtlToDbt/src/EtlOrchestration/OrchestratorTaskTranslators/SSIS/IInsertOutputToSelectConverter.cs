/*
 * Converts one SQL statement into replacement statements, using its original SQL text and its
 * result and parameter bindings.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.SSIS;

public interface IInsertOutputToSelectConverter
{
    /// <summary>
    /// The out value is nullable, so read it only after a true return.
    /// </summary>
    bool TryConvert(
        string? originalSql,
        ISqlStatement statement,
        IReadOnlyList<EtlResultBindingReference> resultBindings,
        IReadOnlyList<EtlParameterBindingReference> parameterBindings,
        out IEnumerable<ISqlStatement>? convertedStatements
    );
}
