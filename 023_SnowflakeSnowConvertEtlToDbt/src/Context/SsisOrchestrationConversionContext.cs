/*
 * Extends the orchestration context with SSIS state gathered while converting one package: the SQL
 * cache, flat-file landing paths, data-flow procedure units, Snowflake scripts per data flow,
 * event handler tasks, procedure names, and a stack of executable scopes. Every name-keyed
 * collection declared here compares case-insensitively, except TransformedSqlCache, which is
 * ordinal. SsisControlFlowDagProjectionContext.CreateFrom reads several of these members.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Constants;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

public class SsisOrchestrationConversionContext : OrchestrationConversionContext, ISsisOrchestrationConversionContext
{
    /// <summary>
    /// Keys are ordinal, so two SQL texts that differ only in case are cached separately.
    /// </summary>
    public Dictionary<string, string> TransformedSqlCache { get; } = new(StringComparer.Ordinal);
    public Dictionary<string, string> BoundFlatFileSourceLandPaths { get; } = new(StringComparer.OrdinalIgnoreCase);
    public ICollection<ISnowflakeEtlOrchestrationUnit> DataFlowProcedureUnits { get; } = new List<ISnowflakeEtlOrchestrationUnit>();
    public ISet<string> SnowflakeScriptDataFlows { get; } = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
    public ISet<string> DataFlowsReadingRunValues { get; } = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
    public ISet<string> RunValuesRead { get; } = new HashSet<string>(System.StringComparer.OrdinalIgnoreCase);
    public IDictionary<string,ISqlStatement> SnowflakeScriptsByDataFlow { get; } = new Dictionary<string, ISqlStatement>(System.StringComparer.OrdinalIgnoreCase);
    public IDictionary<string, IReadOnlyList<ISqlStatement>> SnowflakePostStatementsByDataFlow { get; } = new Dictionary<string, IReadOnlyList<ISqlStatement>>(System.StringComparer.OrdinalIgnoreCase);
    public string PackageObjectName { get; set; } = string.Empty;
    public string PackageDtsId { get; set; } = string.Empty;
    public IReadOnlyList<SsisEventHandlerTask> PackageEventHandlerTasks { get; set; } = [];
    public Dictionary<string, string> UnforwardedEventNotes { get; } = new(System.StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// The stack is last-in first-out, so Peek gives the most recently pushed scope.
    /// </summary>
    public Stack<SsisExecutableScope> ExecutableScopes { get; } = new Stack<SsisExecutableScope>();

    public SsisOrchestrationConversionContext(string inputFilePath, MigrationPathInfo paths, IEtlAssessmentBuilderForFile assessmentBuilder, string fileName, IFileSystemService fileSystemService, IDecorated decoratedSource)
        : base(inputFilePath, paths, assessmentBuilder, fileName, fileSystemService, decoratedSource)
    {
    }

    public Snowflake.SnowConvert.EtlToDbt.DtsxSsis.SsisConsolidatedModelNameRegistry ConsolidatedModelNames { get; init; }

    /// <summary>
    /// CreateFrom also passes this name on, where it overrides the file-derived package name.
    /// </summary>
    public string ScopedPackageName { get; init; }

    public Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace.SsisFullReplaceIndex FullReplaceIndex { get; init; }

    public Snowflake.SnowConvert.EtlToDbt.Services.Interfaces.ISsisPackageStageNames PackageStageNames { get; init; }

    public bool IsGeneratingStoredProcedure { get; set; } = false;

    /// <summary>
    /// Uses the first definition's Scope when any definitions exist; only that first entry is read.
    /// Otherwise it uses the package part of ScopedPackageName. If neither is available, it applies
    /// SsisNameUtilities.RemoveDtsxSuffix to FileName.
    /// </summary>
    public string VariableScope
    {
        get
        {
            if (AllDefinitions.Count > 0)
                return AllDefinitions[0].Scope;

            if (ScopedPackageName is { } scoped)
                return SsisNameUtilities.ObjectPackageName(scoped);

            return SsisNameUtilities.RemoveDtsxSuffix(FileName);
        }
    }
    public string PackageOnPostExecuteProcedureName { get; set; }

    public string PackageOnPreExecuteProcedureName { get; set; }

    public ICompound PackageOnPreExecuteProcedure { get; set; }

    public bool HasUncalledPackageOnPreExecute { get; set; }

    public int VariableReloadCount { get; set; } = 0;
}
