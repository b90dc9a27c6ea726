/*
 * Supplies SSIS-specific answers to the shared testbed mining services for one bound package. It
 * parses SSIS expressions, names SSIS type codes and null-replacement functions, and resolves
 * source columns, connections, flat-file and Excel layouts, consumer reads, run queries and filter
 * relations for Dtsx components. Two lookups are built from Package on first read and then cached.
 * ExecutableParents maps each nested control-flow executable to its enclosing executable.
 * DataFlowTasks is built from it and maps each pipeline component to the executable whose object
 * data holds it. Most resolvers return null for nodes that are not Dtsx components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.Etl.AST;
using Snowflake.Etl.AST.Mining;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Transformations.SsisToEtlEr;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.SsisExpr.Parser;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;

/// <summary>Testbed mining context over a bound SSIS package. Resolves the per-feature
/// SSIS behavior (expressions, aliases, datatypes, null replacement, sources, types) the
/// shared testbed services ask for.</summary>
public class SsisPreConversionAssessmentContext : EtlPreConversionAssessmentContext, IEtlMiningContext
{
    /// <summary>SSIS functions that substitute a value for NULL.</summary>
    private static readonly HashSet<string> NullReplacements = new(StringComparer.OrdinalIgnoreCase)
    {
        "REPLACENULL"
    };

    /// <summary>
    /// These builders are kept for the life of the context, and each of their calls receives this
    /// context as an argument.
    /// </summary>
    private readonly SsisFlatFileLayoutBuilder flatFileLayouts = new();
    private readonly SsisExcelSheetBuilder excelSheets = new();
    private readonly SsisConsumerReadResolver consumerReads = new();
    /// <summary>
    /// These fields back ExecutableParents and DataFlowTasks and stay null until the first read
    /// fills them.
    /// </summary>
    private IReadOnlyDictionary<DtsxControlFlowExecutable, DtsxControlFlowExecutable>? executableParents;
    private IReadOnlyDictionary<DtsxComponent, DtsxControlFlowExecutable>? dataFlowTasks;

    public SsisPreConversionAssessmentContext(ExceptionHandler exceptionHandler)
        : base(exceptionHandler)
    {
    }

    public SsisPreConversionAssessmentContext()
        : base(null)
    {
    }

    /// <summary>Package assessment service for object identity only.</summary>
    public IMigrationDataService? MigrationDataService { get; init; }

    /// <summary>Stable SSIS package key.</summary>
    public string PackageKey { get; init; } = string.Empty;

    /// <summary>Open-dataflow cursor; <c>null</c> means package scope.</summary>
    public DtsxPipeline? CurrentDataFlow => MiningLineageScope as DtsxPipeline;

    /// <summary>Active SSIS package.</summary>
    public DtsxExecutable? Package { get; init; }

    /// <summary>Enclosing executable of each nested control-flow executable of the package.</summary>
    public IReadOnlyDictionary<DtsxControlFlowExecutable, DtsxControlFlowExecutable> ExecutableParents =>
        executableParents ??= ParentsOf(Package);

    /// <summary>Data flow task that owns each pipeline component of the package.</summary>
    public IReadOnlyDictionary<DtsxComponent, DtsxControlFlowExecutable> DataFlowTasks =>
        dataFlowTasks ??= TasksOf(Package, ExecutableParents);

    public string? LandPackageName { get; init; }

    /// <summary>Project-level parameters of the SSIS project.</summary>
    public ISsisProjectParameterService? ProjectParameters { get; init; }

    /// <summary>Catalogs by connection manager id.</summary>
    public IReadOnlyDictionary<string, string> ConnectionCatalogs { get; init; } =
        new Dictionary<string, string>();

    /// <summary>Inferred catalogs by connection manager id.</summary>
    public IReadOnlyDictionary<string, string> InferredConnectionCatalogs { get; init; } =
        new Dictionary<string, string>();

    /// <inheritdoc />
    public string MiningObjectKey => ParentFilePath;

    /// <inheritdoc />
    public string MiningObjectDisplayId =>
        MigrationDataService == null
            ? ParentFilePath
            : EtlTestbedPaths.GetMappingKey(MigrationDataService, ParentFilePath);

    /// <inheritdoc />
    public string MiningObjectType => "PACKAGE";

    /// <summary>Tracks Foreach loops currently enclosing the control-flow cursor.</summary>
    public SsisForeachLoopTracker ForeachLoops { get; } = new();

    /// <inheritdoc />
    public IDecomposableExpr? ParseCondition(string expressionText) =>
        EtlBranchPredicate.ParseSsis(expressionText);

    /// <inheritdoc />
    public override IValueExpressionShape? ParseValueExpression(string expressionText)
    {
        // Null text, or text the component treats as absent, returns no shape without attempting a
        // parse.
        if (expressionText == null || DtsxComponent.IsAbsentMiningText(expressionText))
        {
            return null;
        }

        // Any parse exception is turned into null, so an unparsable SSIS expression looks the same
        // to callers as an absent one. The parse runs without a cancellation token.
        try
        {
            return new SsisExprParser().ParseExpr(expressionText, System.Threading.CancellationToken.None);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>SSIS DT_WSTR resolves to Unicode.</summary>
    public string StringDataType => "wstr";

    /// <summary>SSIS signed 32-bit integer type code.</summary>
    public string IntegerDataType => "i4";

    /// <summary>SSIS DT_NUMERIC renders as Snowflake NUMERIC.</summary>
    public string DecimalDataType => "numeric";

    /// <inheritdoc />
    public IReadOnlySet<string> NullReplacementFunctions => NullReplacements;

    /// <inheritdoc />
    public EtlMiningSourceColumn? ResolveSourceColumn(EtlMiningLink source)
    {
        // A source column is formed only from a Dtsx component owner together with a
        // DtsxOutputColumn port. Any other combination gives null.
        return (source.Owner as DtsxComponent) is { } component && source.Port is DtsxOutputColumn column
            ? new EtlMiningSourceColumn(component, column)
            : null;
    }

    /// <inheritdoc />
    public string MapToSnowflakeType(string rawType) =>
        SsisToSnowflakeTypeMapper.Instance.MapToSnowflakeType(rawType);

    /// <inheritdoc />
    public EtlMiningSourceConnection? ResolveConnection(IEtlCompound node)
    {
        if (node is not DtsxComponent component)
        {
            return null;
        }

        // The database name comes first from the node's implicit context name, if that name is not
        // blank. Otherwise it comes from the inferred catalog of the component's connection
        // manager. For example, an implicit name of " " falls through to the catalog lookup, and a
        // component with no manager id or no map entry leaves the database null.
        string? database = null;
        if (node is IImplicitLineageContext implicitContext
            && implicitContext.TryGetImplicitContextName(ItemInstance, out var implicitDatabase)
            && !string.IsNullOrWhiteSpace(implicitDatabase))
        {
            database = implicitDatabase;
        }
        else if (component.GetConnectionManagerId() is { } connectionManagerId
            && InferredConnectionCatalogs.TryGetValue(connectionManagerId, out var inferredCatalog))
        {
            database = inferredCatalog;
        }

        // The connection string is optional. A failed lookup leaves it null, but the connection is
        // still returned with its database and file name.
        string? connectionString = null;
        if (component.TryGetConnectionString(ItemInstance, out var connectionText))
        {
            connectionString = connectionText;
        }

        return new EtlMiningSourceConnection(database, connectionString)
        {
            FileObjectName = FlatFileObjectNameOf(component)
        };
    }

    /// <summary>Missing file identity means the connection-to-file map lost this kind.</summary>
    private string? FlatFileObjectNameOf(DtsxComponent component)
    {
        // Components that neither read from nor write to a file get null, meaning no file identity
        // applies.
        if (component.GetMiningSourceKind() != EtlMiningSourceKind.File
            && component.GetMiningDestinationKind() != EtlMiningSourceKind.File)
        {
            return null;
        }

        // A file component whose flat file connection cannot be resolved gets an empty string
        // rather than null. This keeps it distinct from the null returned for non-file components.
        var connection = FlatFileConnections?.Resolve(component);
        return connection == null ? string.Empty : SsisFlatFileIdentity.Of(this, connection);
    }

    /// <summary>Flat file connection manager used by flat file connectors.</summary>
    public SsisFlatFileConnectionResolver? FlatFileConnections { get; init; }

    /// <inheritdoc />
    public TestbedFlatFileLayout? ResolveFileLayout(IEtlMiningSchemaSource source)
    {
        // A layout is built only when the component's flat file connection resolves. Otherwise the
        // result is null.
        if (source is not DtsxComponent component
            || FlatFileConnections?.Resolve(component) is not { } connection)
        {
            return null;
        }

        return flatFileLayouts.Build(component, connection, this);
    }

    /// <inheritdoc />
    public EtlExcelSheet? ResolveExcelSheet(IEtlMiningSchemaSource source)
    {
        if (source is not DtsxComponent component)
        {
            return null;
        }

        // Unlike the file layout, the Excel builder is called even when no connection resolves,
        // and it then receives null for the connection.
        return excelSheets.Build(component, FlatFileConnections?.Resolve(component), this);
    }

    /// <inheritdoc />
    public IReadOnlyList<EtlMiningConsumerRead> ResolveConsumerReads(IEtlCompound node) =>
        consumerReads.ReadsOf(node, this);

    /// <inheritdoc />
    public TestbedColumnConsumerType ResolveConsumerType(
        IEtlMiningComponent component,
        IEtlMiningPort port) =>
        SsisConsumerReadResolver.ConsumerTypeOf(component, port, this);

    /// <inheritdoc />
    public IReadOnlyList<EtlMiningSourceQuery> ResolveSourceQueries(IEtlCompound node) =>
        consumerReads.SourceQueriesOf(node, this);

    /// <inheritdoc />
    public string? ResolveRunQuery(IEtlCompound component)
    {
        // Only table-sourced components found in the DataFlowTasks map can have a run query. The
        // first call here builds both cached maps.
        if (component is not DtsxComponent dtsx
            || dtsx.GetMiningSourceKind() != EtlMiningSourceKind.Table
            || !DataFlowTasks.TryGetValue(dtsx, out var task))
        {
            return null;
        }

        return consumerReads.VariableQueryOf(dtsx, task, this);
    }

    /// <inheritdoc />
    public IReadOnlyList<EtlMiningFilterRelation>? ResolveFilterRelations(
        IEtlMiningComponent component,
        string? filteredTable)
    {
        if (component is not DtsxComponent dtsx)
        {
            return null;
        }

        // The owner falls back from the filtered table to the component name. For example, a
        // filtered table of " " with a component name "" gives a null owner. A whitespace-only
        // component name, however, is kept as the owner.
        var owner = filteredTable;
        if (string.IsNullOrWhiteSpace(owner))
        {
            owner = dtsx.GetMiningComponentName();
        }

        if (string.IsNullOrEmpty(owner))
        {
            owner = null;
        }

        // For a Dtsx component the result is a single relation that carries all of the component's
        // schema columns and prefers DDL casing.
        return
        [
            new EtlMiningFilterRelation(owner, dtsx.GetMiningSchemaColumns().ToList(), PreferDdlCasing: true)
        ];
    }

    /// <inheritdoc />
    public IReadOnlyList<SqlExpr> ResolveJoinConditionFilters(string query)
    {
        // Literal filters are taken from the join conditions of the SQL command, which is read
        // with the inherited EmbeddedSql value.
        return EtlEmbeddedSqlReader.JoinLiteralFiltersFromSqlCommand(query, EmbeddedSql);
    }

    private static IReadOnlyDictionary<DtsxControlFlowExecutable, DtsxControlFlowExecutable> ParentsOf(
        DtsxExecutable? package)
    {
        // When the package has no loaded executables, the parent map is empty rather than null, so
        // lookups in it simply miss.
        return package?.Executables is { HasValue: true } executables
            ? SsisEmbeddedSqlEnumerator.BuildParentMap(executables.Value.Executables)
            : new Dictionary<DtsxControlFlowExecutable, DtsxControlFlowExecutable>();
    }

    private static IReadOnlyDictionary<DtsxComponent, DtsxControlFlowExecutable> TasksOf(
        DtsxExecutable? package,
        IReadOnlyDictionary<DtsxControlFlowExecutable, DtsxControlFlowExecutable> parents)
    {
        // Components are keyed by reference, so two distinct component instances that compare
        // equal still get separate entries.
        var result =
            new Dictionary<DtsxComponent, DtsxControlFlowExecutable>(
                ReferenceEqualityComparer.Instance);
        // A package without executables yields an empty map, so no component is given a task.
        if (package?.Executables is not { HasValue: true } executables)
        {
            return result;
        }

        // The scan covers the top-level executables and then every nested executable recorded as a
        // key in the parent map.
        foreach (var executable in executables.Value.Executables
                     .Concat(parents.Keys))
        {
            foreach (var component in executable.ObjectData
                         .OfType<DtsxPipeline>()
                         .SelectMany(pipeline => pipeline.Components.Components))
            {
                // TryAdd keeps the first executable found for a component. Top-level executables
                // are scanned first, so one of them wins when the same component shows up again
                // under a nested entry.
                result.TryAdd(component, executable);
            }
        }

        return result;
    }
}
