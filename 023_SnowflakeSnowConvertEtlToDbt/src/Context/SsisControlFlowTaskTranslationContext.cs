/*
 * Specializes task translation for SSIS control flow and adds the package's variable and parameter
 * definitions and a reusable-package flag. IsTopLevel is answered from a set of names supplied at
 * construction. Lineage ids are built from the source decorations, this file's name and a task's
 * full name.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Dag;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

using System.Collections.Generic;
using System.Linq;
using SnowConvert.EtlToDbt.Constants;

public class SsisControlFlowTaskTranslationContext : OrchestratorTaskTranslationContext, IContextWithVariables
{
    private readonly IReadOnlySet<string> topLevelTaskNames;

    public IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; set; } = [];

    public SsisControlFlowTaskTranslationContext(string fileName, IEtlAssessmentBuilderForPipelineContainer orchestratorAssessmentBuilder, List<ICompound> additionalProcedures, DagPipeline<IOrchestratorTask> orchestratorPipeline, string orchestratorName, IReadOnlyList<EtlVariableDefinition> allDefinitions, IReadOnlySet<string> topLevelTaskNames, IOrchestrationConversionContext orchestrationContext, bool isReusablePackage = false) : base(fileName, orchestratorAssessmentBuilder, additionalProcedures, orchestratorPipeline, orchestratorName, orchestrationContext)
    {
        // The top-level name set is kept as given, so its own comparer decides whether IsTopLevel
        // is case-sensitive.
        AllDefinitions = allDefinitions;
        this.topLevelTaskNames = topLevelTaskNames;
        IsReusablePackage = isReusablePackage;
    }
    /// <summary>
    /// Variables and Parameters partition AllDefinitions on IsParameter and are evaluated again at
    /// each enumeration.
    /// </summary>
    public IEnumerable<EtlVariableDefinition> Variables => AllDefinitions.Where(d => !d.IsParameter);

    public IEnumerable<EtlVariableDefinition> Parameters => AllDefinitions.Where(d => d.IsParameter);

    public IEnumerable<Miberia.AnsiSql.AST.ISqlStatement> VariableStatements { get; set; }
    public bool IsReusablePackage { get; }

    public override bool IsTopLevel(string taskName)
    {
        return topLevelTaskNames.Contains(taskName);
    }

    public override string GetLineageIdForTask(OrchestratorTask task)
    {
        // If OrchestrationContext is null, a null decorated source is passed to the formatter
        // rather than failing here.
        return SsisNameUtilities.FormatLineageIdForSourceAndId(OrchestrationContext?.DecoratedSource, FileName, task.FullName);
    }
}
