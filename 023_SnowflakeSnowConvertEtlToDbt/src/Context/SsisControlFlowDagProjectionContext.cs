/*
 * Carries what the SSIS control-flow DAG projection needs from a package conversion: variable
 * definitions, the decorated source, the transformed-SQL cache, the assessment builder and bound
 * flat-file landing paths. CreateFrom takes all of these from an
 * SsisOrchestrationConversionContext. The class resolves the package name, preferring a scoped
 * name over the file-based one. It also maps the modified-variables decoration on an executable
 * back to variable definitions. RowsetSourceInfo pairs a rowset's SQL command with its parameter
 * bindings. SsisExecutableScope holds per-executable wrapping flags and statement factories.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.EtlToDbt.Variables;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public partial class SsisControlFlowDagProjectionContext : IDagProjectionContext, IContextWithVariables
{
    private IDecorated decoratedInstance;
    public string InputFileName { get; }
    private readonly string fileStemPackageName;
    /// <summary>
    /// When ScopedPackageName is set, its package part is taken through
    /// SsisNameUtilities.ObjectPackageName; otherwise the file-stem name is used.
    /// </summary>
    public string PackageName => ScopedPackageName is { } name
        ? SsisNameUtilities.ObjectPackageName(name)
        : fileStemPackageName;
    public IDecorated DecoratedInstance => decoratedInstance;
    public IReadOnlyList<EtlVariableDefinition> AllDefinitions { get; set; }

    /// <summary>
    /// Each decorated reference is converted to its dbt constant form and matched against Variables
    /// by ConstantReference. References with no matching variable are dropped, and repeated
    /// references add repeated entries. With no decoration, the method returns an empty read-only
    /// list.
    /// </summary>
    public IReadOnlyList<EtlVariableDefinition> GetVariablesToRestoreFromControlTable(DtsxControlFlowExecutable pipelineElement)
    {
        IReadOnlyList<EtlVariableDefinition> restorableVariables = ReadOnlyCollection<EtlVariableDefinition>.Empty;
        var modifiedVariableReferences = EtlDecorations.GetModifiedVariablesDecoration(pipelineElement, DecoratedInstance);

        if (modifiedVariableReferences.Length > 0)
        {
            var found = new List<EtlVariableDefinition>();
            foreach (var reference in modifiedVariableReferences)
            {
                var constantName = SsisVariableReferenceUtils.ConvertToDbtConstantReference(reference);
                // Parameters are never matched here, because Variables excludes them.
                var match = Variables.FirstOrDefault(varInfo => varInfo.ConstantReference == constantName);
                if (match != null) found.Add(match);
            }
            restorableVariables = found;
        }
        return restorableVariables;
    }

    public IEnumerable<EtlVariableDefinition> Variables => AllDefinitions.Where(d => !d.IsParameter);
    public IEnumerable<EtlVariableDefinition> Parameters => AllDefinitions.Where(d => d.IsParameter);
    public IEnumerable<Miberia.AnsiSql.AST.ISqlStatement> VariableStatements { get; set; }
    public Dictionary<string, string> TransformedSqlCache { get; }
    public IEtlAssessmentBuilderForFile AssessmentBuilder { get; }
    public IReadOnlyDictionary<string, string> BoundFlatFileSourceLandPaths { get; }

    /// <summary>
    /// DTSX-authored FQN override (<c>Package/Name</c>). Wins over the filename-derived default
    /// in <see cref="PackageName"/> when set; null preserves single-package behavior.
    /// </summary>
    public string ScopedPackageName { get; init; }

    public static SsisControlFlowDagProjectionContext CreateFrom(SsisOrchestrationConversionContext context)
    {
        return new SsisControlFlowDagProjectionContext(context.InputFilePath,
            context.AllDefinitions,
            context.DecoratedSource,
            context.TransformedSqlCache,
            context.AssessmentInfoBuilder,
            context.BoundFlatFileSourceLandPaths)
        { ScopedPackageName = context.ScopedPackageName };
    }

    public Dictionary<string, RowsetSourceInfo> RowsetSourceQueries { get; }
}

public record RowsetSourceInfo(
    string SqlCommand,
    IReadOnlyList<Variables.EtlParameterBindingReference> ParameterBindings,
    bool IsSnowflakeSql = false);

/// <summary>
/// Per-executable settings whose statement lists are produced on demand by the PersistStatements
/// and ReloadStatements delegates. Only OnErrorWrapperInSubtree can change after construction.
/// </summary>
public sealed class SsisExecutableScope
{
    public SsisOrchestratorTask Task { get; init; }
    public bool IsEventHandlerBody { get; init; }

    public bool IsSuppressed { get; init; }

    public bool StartsBody { get; init; }

    public bool WrapsWithOnError { get; init; }

    public bool WrapsWithCompletion { get; init; }

    public bool OnErrorWrapperInSubtree { get; set; }

    public System.Func<IReadOnlyList<Miberia.AnsiSql.AST.ISqlStatement>> PersistStatements { get; init; }

    public System.Func<IReadOnlyList<Miberia.AnsiSql.AST.ISqlStatement>> ReloadStatements { get; init; }
}
