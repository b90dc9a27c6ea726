using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Lineage;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis;

/// <summary>
/// Walks an SSIS <c>DtsxSource</c> and emits one <see cref="EmbeddedSqlFragment"/> per
/// SQL-bearing executable: Execute SQL tasks, Bulk Insert tasks and the read-side components
/// of data-flow pipelines.
/// <para>
/// The enumeration depends only on the .dtsx canonical model tree, so the fragment lineage ids
/// it mints are stable for the same package.
/// </para>
/// </summary>
internal static class SsisEmbeddedSqlEnumerator
{
    /// <summary>
    /// Yields lazily, so nothing is read until the caller iterates. With includeControlFlow false,
    /// only pipeline fragments and Execute SQL tasks that run indirect SQL are produced.
    /// </summary>
    internal static IEnumerable<EmbeddedSqlFragment> Enumerate(
        DtsxSource source,
        ISsisConnectionManagerService? cmService,
        bool includeControlFlow = true)
    {
        // A source whose root is not a package executable produces no fragments at all.
        if (source.Root is not DtsxExecutable mainExecutable)
            yield break;

        // The connection lookup is built once per package and shared by every task and component
        // the walk visits.
        var connectionManagerLookup = BuildConnectionManagerLookup(mainExecutable, cmService, source.GetItemName());

        // Each executable comes paired with its variable scopes, innermost first, so variable
        // references resolve against the right container.
        foreach (var (executable, variableScopes) in DtsxExecutableWalker.WalkWithVariableScopes(mainExecutable))
        {
            // A missing executable type gives null, which matches no branch, so the executable is
            // skipped.
            var type = executable.ExecutableType.Value?.AsString();

            // When the caller only wants data-flow (pipeline) fragments, Bulk Insert tasks and
            // Execute SQL tasks with a static statement are skipped; an Execute SQL task that runs
            // its SQL indirectly (a variable or a dynamic statement) is still emitted.
            if (!includeControlFlow &&
                ((type == "Microsoft.ExecuteSQLTask" && !RunsIndirectSql(executable)) ||
                 type == "Microsoft.BulkInsertTask"))
                continue;

            if (type == "Microsoft.ExecuteSQLTask")
            {
                if (TryEmitFromExecuteSqlTask(source, executable, connectionManagerLookup, variableScopes,
                        out var fragment))
                    yield return fragment;
            }
            else if (type == "Microsoft.BulkInsertTask")
            {
                if (TryEmitFromBulkInsertTask(source, executable, connectionManagerLookup,
                        out var fragment))
                    yield return fragment;
            }
            else if (type == "Microsoft.Pipeline")
            {
                // A pipeline's lineage lives on its data-flow components (OLE DB sources,
                // OLE DB commands, dataflow-managed host components like Lookup).
                var pipeline = executable.ObjectData.Count > 0
                    ? executable.ObjectData[0] as DtsxPipeline
                    : null;
                // Only the first ObjectData entry is inspected; a pipeline without DtsxPipeline
                // object data yields nothing.
                if (pipeline is not null)
                    foreach (var fragment in EmitFromPipelineComponents(
                        source, executable, pipeline, connectionManagerLookup, variableScopes))
                        yield return fragment;
            }
        }
    }

    internal static bool TryEmitFromBulkInsertTask(
        DtsxSource dtsxSource,
        DtsxControlFlowExecutable executable,
        IReadOnlyDictionary<string, string> connectionManagerLookup,
        out EmbeddedSqlFragment fragment)
    {
        // Callers must check the return value, because fragment stays default whenever this
        // returns false.
        fragment = default;

        if (executable.ObjectData.Count == 0 ||
            executable.ObjectData[0] is not DtsxBulkInsertTaskObjectData bulkInsertTaskObjectData)
            return false;

        // Whitespace-only table names are trimmed to empty and rejected below.
        var destinationTableName = bulkInsertTaskObjectData.DestinationTableName.Value?.AsString()?.Trim();

        if (string.IsNullOrEmpty(destinationTableName))
            return false;

        // The fallback ref id keeps the lineage id non-empty, but every unnamed bulk insert in one
        // package then shares it.
        var taskRefId = executable.RefId.Value.AsString() ?? "UnknownBulkInsertTask";
        var lineageId = SsisNameUtilities.FormatLineageIdForSourceAndId(dtsxSource, dtsxSource.GetItemName(), taskRefId);
        // A destination connection that is not in the lookup leaves the scope null rather than
        // failing.
        var implicitScope = ResolveImplicitScope(
            bulkInsertTaskObjectData.DestinationConnection.Value?.Value.AsString(), connectionManagerLookup);

        // The emitted body is a synthetic statement that stands in for the bulk load and
        // names its destination table.
        var body = $"INSERT INTO {destinationTableName} DEFAULT VALUES";

        fragment = new EmbeddedSqlFragment(
            body,
            lineageId,
            $"{lineageId}.sql",
            implicitScope);
        return true;
    }

    internal static bool TryEmitFromExecuteSqlTask(
        DtsxSource dtsxSource,
        DtsxControlFlowExecutable executable,
        IReadOnlyDictionary<string, string> connectionManagerLookup,
        IReadOnlyList<IEnumerable<DtsxVariable>> variableScopes,
        out EmbeddedSqlFragment fragment)
    {
        fragment = default;

        if (executable.ObjectData.Count == 0 ||
            executable.ObjectData[0] is not DtsxSqlTaskData sqlTaskData)
            return false;

        // The stored statement is already trimmed and is either the literal SQL or, for
        // variable-sourced tasks, the variable name.
        var storedStatement = StoredStatement(sqlTaskData);

        // The statement the task executes, in priority order:
        //   1. DirectInput = "Variable" → the value of the named SQL variable;
        //   2. an SqlStatementSource expression → that expression evaluated from the
        //      package's design-time variable values, or the static statement when it
        //      cannot be evaluated;
        //   3. a lone variable reference in SqlStatementSource → that variable's value;
        //   4. otherwise the static statement.
        // An unresolvable variable leaves no statement, and the task then emits no fragment.
        var sql = storedStatement;

        // This variable-sourced check runs first, so a variable-sourced task ignores any
        // SqlStatementSource expression.
        if (SsisExecuteSqlTaskUtils.IsVariableSourced(sqlTaskData))
        {
            // Here the stored statement is a variable reference. An undeclared variable gives
            // null, and the task emits nothing.
            sql = ResolveVariableValue(storedStatement, variableScopes)?.Trim();
        }
        else if (SqlStatementSourceExpression(executable) is { } expression)
        {
            // If the expression fails to parse or evaluate, this falls back to the static
            // statement, so the task still emits.
            sql = EvaluateAtDesignValues(expression, variableScopes) ?? storedStatement;
        }
        else if (SsisVariableReferenceUtils.TryExtractDirectInputExecVariableName(
            storedStatement, out var executedVariableName))
        {
            // If the named variable is not declared in any scope, the result is null and no
            // fragment is emitted.
            sql = ResolveVariableValue(executedVariableName, variableScopes)?.Trim();
        }

        // Empty or null SQL from any path suppresses the fragment.
        if (string.IsNullOrEmpty(sql))
            return false;

        var taskRefId = executable.RefId.Value.AsString() ?? "UnknownTask";
        var lineageId = SsisNameUtilities.FormatLineageIdForSourceAndId(dtsxSource, dtsxSource.GetItemName(), taskRefId);
        var implicitScope = ResolveImplicitScope(sqlTaskData.Connection.Value?.Value.AsString(), connectionManagerLookup);

        fragment = new EmbeddedSqlFragment(
            sql,
            lineageId,
            $"{lineageId}.sql",
            implicitScope);
        return true;
    }

    /// <summary>
    /// A variable-sourced task is pure indirection: its own SQL is just the variable name.
    /// </summary>
    internal static bool IsVariableSourced(DtsxControlFlowExecutable executable) =>
        executable.ObjectData.Count > 0 &&
        executable.ObjectData[0] is DtsxSqlTaskData sqlTaskData &&
        SsisExecuteSqlTaskUtils.IsVariableSourced(sqlTaskData);

    /// <summary>
    /// True when the task carries its SQL indirectly — through a variable source, an
    /// SqlStatementSource expression (dynamic SQL) or a lone-variable-reference source.
    /// </summary>
    internal static bool RunsIndirectSql(DtsxControlFlowExecutable executable)
    {
        // These checks must match the priority order in TryEmitFromExecuteSqlTask, because
        // Enumerate uses this to decide which tasks survive a pipeline-only run.
        if (IsVariableSourced(executable) ||
            HasSqlStatementSourceExpression(executable))
            return true;

        return executable.ObjectData.Count > 0 &&
            executable.ObjectData[0] is DtsxSqlTaskData sqlTaskData &&
            SsisVariableReferenceUtils.TryExtractDirectInputExecVariableName(
                StoredStatement(sqlTaskData), out _);
    }

    private static string? StoredStatement(DtsxSqlTaskData sqlTaskData) =>
        sqlTaskData.SqlStatementSource.Value?.Value.AsString()?.Trim();

    private static bool HasSqlStatementSourceExpression(DtsxControlFlowExecutable executable) =>
        SqlStatementSourceExpression(executable) is not null;

    private static string? SqlStatementSourceExpression(DtsxControlFlowExecutable executable) =>
        executable.PropertyExpressions.ToPropertyExpressionDictionary()
            .GetValueOrDefault("SqlStatementSource");

    /// <summary>
    /// Evaluates an <c>SqlStatementSource</c> expression against the package's design-time
    /// variable values. References resolve by name.
    /// </summary>
    internal static string? EvaluateAtDesignValues(
        string expression,
        IReadOnlyList<IEnumerable<DtsxVariable>> variableScopes)
    {
        // Passing true to TryParse is a parser option. A parse failure returns null, and the
        // caller then falls back to the static statement.
        if (!SsisPathExpressionUtils.TryParse(expression, true, out var parts))
            return null;

        return SsisPathExpressionUtils.Concatenate(
            parts,
            part => ResolveVariableValue(part.Value, variableScopes))?.Trim();
    }

    /// <summary>
    /// The value of the design-time variable named by <paramref name="reference"/>
    /// (qualified or bare), found innermost-scope-first; null when no scope declares it.
    /// </summary>
    internal static string? ResolveVariableValue(
        string? reference,
        IReadOnlyList<IEnumerable<DtsxVariable>> variableScopes) =>
        DeclaredVariable(reference, variableScopes)?
            .VariableValue.FirstOrDefault()?.TextContents.Value?.AsString();

    /// <summary>
    /// The variable node itself named by <paramref name="reference"/> (qualified or bare),
    /// found innermost-scope-first; null when no scope declares it.
    /// </summary>
    internal static DtsxVariable? DeclaredVariable(
        string? reference,
        IReadOnlyList<IEnumerable<DtsxVariable>> variableScopes)
    {
        // Blank references return null before parsing, so ParseVariableReference never sees
        // whitespace.
        if (string.IsNullOrWhiteSpace(reference))
            return null;

        var (variableNamespace, name) = SsisVariableReferenceUtils.ParseVariableReference(reference!);

        // The first scope holding a match wins, so an inner variable shadows an outer one of the
        // same name. Without a namespace, any namespace matches.
        return variableScopes
            .Select(scope => scope.FirstOrDefault(candidate =>
                SameName(candidate.ObjectName.Value?.Value.AsString(), name) &&
                (string.IsNullOrEmpty(variableNamespace) ||
                 SameName(candidate.Namespace.Value?.AsString(), variableNamespace))))
            .FirstOrDefault(variable => variable is not null);
    }

    /// <summary>
    /// The variable context of <paramref name="executable"/>, innermost scope first: its own,
    /// each enclosing container's, then the package's own.
    /// </summary>
    internal static IReadOnlyList<IEnumerable<DtsxVariable>> VariableScopes(
        DtsxControlFlowExecutable executable,
        IReadOnlyDictionary<DtsxControlFlowExecutable, DtsxControlFlowExecutable> parents,
        DtsxExecutable package)
    {
        // Scopes are ordered innermost first: the executable itself, then each parent in turn,
        // then the package.
        var scopes = new List<IEnumerable<DtsxVariable>> { executable.Variables };
        var current = executable;
        // The walk ends at a top-level executable, because top-level executables have no entry in
        // the parent map.
        while (parents.TryGetValue(current, out var parent))
        {
            scopes.Add(parent.Variables);
            current = parent;
        }
        scopes.Add(package.Variables);
        return scopes;
    }

    /// <summary>
    /// Maps every executable nested (at any depth) inside another executable to its IMMEDIATE
    /// parent, so variable resolution can be scoped by the lexical container (a ForEach-scoped
    /// <c>User::SQLSelect</c> must not resolve in a sibling loop). Top-level executables are
    /// absent from the map, which is what the scope chain relies on to stop at the container level.
    /// </summary>
    internal static Dictionary<DtsxControlFlowExecutable, DtsxControlFlowExecutable> BuildParentMap(
        Sequence<DtsxControlFlowExecutable> topLevel)
    {
        // Keys are compared by reference, so two structurally equal executables in different
        // containers stay distinct.
        var parents = new Dictionary<DtsxControlFlowExecutable, DtsxControlFlowExecutable>(
            ReferenceEqualityComparer.Instance);
        var queue = new Queue<DtsxControlFlowExecutable>(topLevel);

        while (queue.Count > 0)
        {
            var current = queue.Dequeue();

            foreach (var child in current.Executables.SelectMany(executables => executables.Executables))
            {
                // Breadth-first order sets each child's parent once, to its immediate container.
                parents[child] = current;
                queue.Enqueue(child);
            }
        }

        return parents;
    }

    /// <summary>
    /// Declared names may carry surrounding quotes, which are stripped. Matching ignores case, so
    /// "User" and "user" are treated as the same namespace.
    /// </summary>
    private static bool SameName(string? declared, string expected) =>
        string.Equals(declared?.Trim('"'), expected, StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Data-flow lineage of an SSIS Pipeline, emitted from the pipeline component tree by
    /// component class. What a component READS maps to a dbt ref/source:
    /// <list type="bullet">
    ///   <item><description><c>Microsoft.OLEDBSource</c> and <c>Microsoft.ADONETSource</c> —
    ///   their SqlCommand;</description></item>
    ///   <item><description><c>Microsoft.OLEDBCommand</c> and dataflow-managed host
    ///   components (<c>Microsoft.ManagedComponentHost</c>, <c>Microsoft.Lookup</c>) — their
    ///   SqlCommand. A non-empty SqlCommand on any of them is an upstream dependency.</description></item>
    /// </list>
    /// What a component WRITES is not emitted as lineage.
    /// </summary>
    internal static IEnumerable<EmbeddedSqlFragment> EmitFromPipelineComponents(
        DtsxSource dtsxSource,
        DtsxControlFlowExecutable executable,
        DtsxPipeline pipeline,
        IReadOnlyDictionary<string, string> connectionManagerLookup,
        IReadOnlyList<IEnumerable<DtsxVariable>> variableScopes)
    {
        // Every component id in the pipeline is prefixed with the pipeline's ref id, so lineage
        // ids stay distinct across pipelines.
        var taskRefId = executable.RefId.Value.AsString() ?? "UnknownPipeline";

        foreach (var component in pipeline.Components.Components)
        {
            // Components with no class id, or a class outside the set, are skipped without
            // inspecting their properties.
            if (component.ComponentClassID?.Value.AsString() is not { } componentClassId ||
                !SqlCommandBearingComponentClassIds.Contains(componentClassId))
                continue;

            if (TryEmitFromComponent(
                    dtsxSource, taskRefId, component, connectionManagerLookup,
                    variableScopes, out var fragment))
                yield return fragment;
        }
    }

    /// <summary>
    /// Emits the read-side SQL a pipeline component executes, when there is one. The first
    /// connection is the relevant id, and <see cref="ResolveImplicitScope"/> returns null when
    /// it matches nothing in the lookup.
    /// </summary>
    internal static bool TryEmitFromComponent(
        DtsxSource dtsxSource,
        string taskRefId,
        DtsxComponent component,
        IReadOnlyDictionary<string, string> connectionManagerLookup,
        IReadOnlyList<IEnumerable<DtsxVariable>> variableScopes,
        out EmbeddedSqlFragment fragment)
    {
        fragment = default;

        // A command variable (AccessMode 3) keeps the statement in a package variable the
        // way an Execute SQL Task's variable-sourced mode does.
        string? statement;
        // AccessMode is compared as a string. Any value other than "3" reads SqlCommand directly.
        if (PropertyValue(component, "AccessMode") == "3")
            statement = ResolveVariableValue(
                PropertyValue(component, "SqlCommandVariable"),
                variableScopes)?.Trim();
        else
            statement = PropertyValue(component, "SqlCommand")?.Trim();

        if (string.IsNullOrEmpty(statement))
            return false;

        var componentName = component.Name.Value?.Value.AsString() ?? "Component";
        // Example: a task "Package\DFT" with a component "Src" gives the ref id "Package\DFT\Src".
        // Two components with the same name in one pipeline collide.
        var compositeRefId = $"{taskRefId}\\{componentName}";
        var lineageId = SsisNameUtilities.FormatLineageIdForSourceAndId(dtsxSource, dtsxSource.GetItemName(), compositeRefId);
        var implicitScope = ResolveImplicitScope(
            component.Connections.Count > 0
                ? component.Connections[0].ConnectionManagerID.Value?.AsString()
                : null,
            connectionManagerLookup);

        fragment = new EmbeddedSqlFragment(
            statement,
            lineageId,
            $"{lineageId}.sql",
            implicitScope);
        return true;
    }

    /// <summary>
    /// Component classes whose <c>SqlCommand</c> custom property names an upstream relation.
    /// </summary>
    internal static readonly HashSet<string> SqlCommandBearingComponentClassIds =
    [
        "Microsoft.OLEDBSource", "Microsoft.OLEDBCommand",
        "Microsoft.ManagedComponentHost", "Microsoft.Lookup",
        "Microsoft.ADONETSource"
    ];

    /// <summary>
    /// When a property is absent, the null-conditional returns null rather than throwing; only the
    /// first property with the matching name is used.
    /// </summary>
    private static string? PropertyValue(DtsxComponent component, string name) =>
        component.Properties.FirstOrDefault(property => property.Name.Value.AsString() == name)?
            .TextContents.Value.AsString();

    /// <summary>
    /// Builds a lookup table mapping connection manager ref_id and dtsId to InitialCatalog.
    /// First tries to extract from the connection string, then falls back to the cmService.
    /// Both the RefId and the DTSID are keys, so ExecuteSQLTask references resolve either way.
    /// </summary>
    internal static Dictionary<string, string> BuildConnectionManagerLookup(
        DtsxExecutable mainExecutable,
        ISsisConnectionManagerService? cmService,
        string packagePath)
    {
        // Keys are matched case-insensitively, so GUIDs resolve whatever their casing.
        var lookup = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        // Get the main executable DTSID to use as ContainerDtsid for service lookups
        var mainExecutableDtsid = mainExecutable.DTSID.Value?.AsString() ?? string.Empty;

        foreach (var cm in mainExecutable.ConnectionManagers)
        {
            var refId = cm.RefId.Value?.AsString();
            var dtsId = cm.DTSID.Value?.AsString();
            // The ObjectData null check means connection managers without object data still go on
            // to the service fallback.
            var connectionString = cm.ObjectData?.ConnectionManager.Value?.ConnectionString.Value?.AsString();

            string? catalog = null;

            // First, try to extract InitialCatalog from the connection string
            if (!string.IsNullOrEmpty(connectionString))
            {
                string? extractedCatalog = null;
                // A catalog found in the connection string takes precedence, and the service is
                // asked only when none is found there.
                if (Dtsx.AST.Utils.TryGetInitialCatalogFromConnectionString(connectionString, out extractedCatalog)
                    && !string.IsNullOrEmpty(extractedCatalog))
                {
                    catalog = extractedCatalog;
                }
            }

            // If not found in connection string, try the service with both RefId and DTSID
            if (string.IsNullOrEmpty(catalog) && cmService is not null)
                catalog = TryResolveFromService(cmService, refId, dtsId, mainExecutableDtsid, packagePath);

            // Connection managers with no resolvable catalog get no entry, so references to them
            // resolve to a null scope.
            if (!string.IsNullOrEmpty(catalog))
            {
                // Add both RefId and DTSID as keys for flexible lookup
                if (!string.IsNullOrEmpty(refId))
                    lookup[refId] = catalog;
                // When two managers share an id, the later one overwrites the earlier entry.
                if (!string.IsNullOrEmpty(dtsId))
                    lookup[dtsId] = catalog;
            }
        }

        return lookup;
    }

    /// <summary>
    /// Tries to resolve InitialCatalog from the service using RefId or DTSID.
    /// Returns the first successful resolution, or null if neither works.
    /// </summary>
    internal static string? TryResolveFromService(
        ISsisConnectionManagerService cmService,
        string? refId,
        string? dtsId,
        string containerDtsid,
        string packagePath)
    {
        // Try RefId first
        if (!string.IsNullOrEmpty(refId) &&
            cmService.TryGetInitialCatalog(refId, containerDtsid, packagePath, out var catalogFromRefId) &&
            !string.IsNullOrEmpty(catalogFromRefId))
            return catalogFromRefId;

        // Try DTSID second
        if (!string.IsNullOrEmpty(dtsId) &&
            cmService.TryGetInitialCatalog(dtsId, containerDtsid, packagePath, out var catalogFromDtsId) &&
            !string.IsNullOrEmpty(catalogFromDtsId))
            return catalogFromDtsId;

        return null;
    }

    /// <summary>
    /// Resolves an SSIS connection reference id (RefId or DTSID, bare or GUID-braced)
    /// against the package's connection-manager table. Returns null when the reference is
    /// empty or matches nothing.
    /// </summary>
    internal static string? ResolveImplicitScope(
        string? connectionId,
        IReadOnlyDictionary<string, string> lookup)
    {
        // An empty lookup short-circuits here, so no brace variants are tried.
        if (string.IsNullOrEmpty(connectionId) || lookup.Count == 0)
            return null;

        if (lookup.TryGetValue(connectionId!, out var direct))
            return direct;

        // Example: "abc" or "{abc}" becomes "{abc}", matching keys that are stored braced.
        var braced = $"{{{connectionId.Trim('{', '}')}}}";
        if (lookup.TryGetValue(braced, out var withBraces))
            return withBraces;

        // This lets a braced reference match a key that is stored bare.
        var bare = connectionId.Trim('{', '}');
        return lookup.TryGetValue(bare, out var withoutBraces) ? withoutBraces : null;
    }
}
