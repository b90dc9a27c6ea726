/*
 * Tries to convert an SSIS expression using already-resolved variable references and a task
 * reference id; the lineage context and variable-expression flag are optional.
 */
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public interface ISsisDynamicSqlConverter
{
    DynamicSqlConversionResult TryConvert(
        string ssisExpression,
        IReadOnlyList<EtlVariableReference> resolvedVariableReferences,
        string taskRefId,
        string? lineageContext = null,
        bool isVariableExpression = false);
}
