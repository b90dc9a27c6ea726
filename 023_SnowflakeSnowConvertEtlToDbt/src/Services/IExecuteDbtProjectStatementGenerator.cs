/*
 * Builds one SQL statement that executes a dbt project from its name, the translation context and
 * variable settings; target defaults to "dev" and the later options are optional.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

public interface IExecuteDbtProjectStatementGenerator
{
    ISqlStatement GenerateExecuteDbtProjectStatement(string projectName, IOrchestratorTaskTranslationContext context, bool hasVariables, string variableScope, string target = "dev", bool useScopeHostParam = false, string scopeHostParameterName = null, IReadOnlyList<string> selectClauses = null, bool passRunId = false);
}
