/*
 * Produces orchestration SQL for ETL variables: setup statements from a conversion context, then
 * let, reassignment and update statements built from variable definitions.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;

public interface IEtlOrchestratorVariablesConverter<in TContext>
    where TContext : IOrchestrationConversionContext
{
    IEnumerable<ISqlStatement> GetVariablesSetup(TContext context);

    /// <summary>
    /// Let and reassignment statements are scoped by currentFileScopeName.
    /// </summary>
    IEnumerable<ISqlStatement> GetVariablesLetStatements(
        IEnumerable<EtlVariableDefinition> variableDefinitions,
        string currentFileScopeName
    );

    IEnumerable<ISqlStatement> GetVariablesReassignmentStatements(
        IEnumerable<EtlVariableDefinition> variableDefinitions,
        string currentFileScopeName
    );

    /// <summary>
    /// Update statements take only the definitions, with no file scope name.
    /// </summary>
    IEnumerable<ISqlStatement> GetVariablesUpdateStatements(
        IEnumerable<EtlVariableDefinition> variableDefinitions
    );
}
