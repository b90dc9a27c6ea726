/*
 * Builds the variable-setup statements for one DataStage sequence orchestration from the context's
 * definitions. It keeps only definitions tied to this sequence that carry a set name, reduces them
 * to distinct set names in ordinal order, and passes those to
 * DsxSequenceScopeStatements.CreateLoadStatements. The let, reassignment and update hooks each
 * return an empty array, so GetVariablesSetup is the only method here that produces statements.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Dsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DataStage.Connectors;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Variables;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Orchestration;

/// <summary>
/// Assembles a sequence vars package from <see cref="DsxSequenceParameterPlan"/>,
/// emitting only load statements so parameters remain file-scoped.
/// </summary>
[Export(typeof(IEtlOrchestratorVariablesConverter<DsxOrchestrationConversionContext>))]
public class DsxOrchestratorVariablesConverter
    : IEtlOrchestratorVariablesConverter<DsxOrchestrationConversionContext>
{
    /// <inheritdoc />
    public IEnumerable<ISqlStatement> GetVariablesSetup(DsxOrchestrationConversionContext context)
    {
        var sequenceName = context.OrchestratorName;
        // ForSequence keeps definitions whose OrchestratorScope equals the sequence name ordinally
        // and whose ConfigOuterKey is non-null. Distinct and ordinal ordering make the output
        // repeatable: set names "B", "A", "A" become ["A", "B"].
        var setNames = DsxSequenceParameterSetDefinitionBuilder
            .ForSequence(context.AllDefinitions, sequenceName)
            .Select(definition => definition.ConfigOuterKey)
            .OfType<string>()
            .Distinct(StringComparer.Ordinal)
            .OrderBy(setName => setName, StringComparer.Ordinal)
            .ToList();

        // An empty list of set names comes back as no statements at all.
        return DsxSequenceScopeStatements.CreateLoadStatements(
            sequenceName,
            setNames
        );
    }

    /// <inheritdoc />
    public IEnumerable<ISqlStatement> GetVariablesLetStatements(
        IEnumerable<EtlVariableDefinition> variableDefinitions,
        string currentFileScopeName
    ) => Array.Empty<ISqlStatement>();

    /// <inheritdoc />
    public IEnumerable<ISqlStatement> GetVariablesReassignmentStatements(
        IEnumerable<EtlVariableDefinition> variableDefinitions,
        string currentFileScopeName
    ) => Array.Empty<ISqlStatement>();

    /// <inheritdoc />
    public IEnumerable<ISqlStatement> GetVariablesUpdateStatements(
        IEnumerable<EtlVariableDefinition> variableDefinitions
    ) => Array.Empty<ISqlStatement>();
}
