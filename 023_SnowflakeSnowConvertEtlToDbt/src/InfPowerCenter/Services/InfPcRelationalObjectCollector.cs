/*
 * Turns Informatica PowerCenter mapping transformations into relational objects. Each object is
 * either a table or a SQL query, and each carries one usage record saying which transformation
 * reads or writes it, in what role and over which connection. Collect flattens the results, and
 * FromTransformation sends each transformation by type to a source, source-qualifier, lookup or
 * target handler. Each handler builds usages with CreateUsage and objects with CreateTable or
 * CreateQuery; an object is marked unresolved when the connection name is blank, and a table also
 * when its name holds a $$ variable. Session override SQL that is only a bare SELECT * FROM or
 * INSERT … DEFAULT VALUES is reduced to a plain table.
 */
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Projects the normalized Informatica PowerCenter mapping model into relational objects so the
/// existing connection-reference and relational-lineage services can process the package.
/// Custom SQL is collected syntactically; parameter resolution and evidence remain deferred.
/// </summary>
public static class InfPcRelationalObjectCollector
{
    /// <summary>
    /// Prefix for the connection name made up for a usage that has none; it is followed by the
    /// usage id, e.g. "connection_manager:infpc:Sales:m_load:12:read".
    /// </summary>
    private const string UnknownConnectionName = "connection_manager";
    /// <summary>
    /// Dialect recorded on every query except session edges that carry their own Dialect.
    /// </summary>
    private const string DefaultDialect = "informatica";
    /// <summary>
    /// Compared case-insensitively with a lookup's SourceType to skip file-based lookups.
    /// </summary>
    private const string FlatFileSourceType = "Flat File";
    /// <summary>
    /// Lookups with this SourceType and no SQL override produce no table object.
    /// </summary>
    private const string SourceQualifierSourceType = "Source Qualifier";

    /// <summary>
    /// Matches a $$ variable token such as "$$RUN_DATE" (a single $ does not match). It serves both
    /// to list query parameters and to flag table names as dynamic.
    /// </summary>
    private static readonly Regex VariableTokenPattern = new(
        @"\$\$[A-Za-z_][A-Za-z0-9_]*",
        RegexOptions.Compiled);

    /// <summary>
    /// Accepts the whole text only when it is SELECT * FROM one name with an optional trailing
    /// semicolon. The name may mix "quoted" and [bracketed] segments, e.g. "My Schema".orders, but
    /// may not contain unquoted whitespace, so any further clause fails the match.
    /// </summary>
    private static readonly Regex SelectAllPattern = new(
        @"^\s*SELECT\s+\*\s+FROM\s+(?<table>(?:""[^""]*""|\[[^\]]*\]|[^\s;""\[])+)\s*;?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// The lazy table group stops at the first " DEFAULT VALUES", so unlike the SELECT form the
    /// captured name may contain spaces.
    /// </summary>
    private static readonly Regex InsertDefaultPattern = new(
        @"^\s*INSERT\s+INTO\s+(?<table>.+?)\s+DEFAULT\s+VALUES\s*;?\s*$",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Output order follows input order, with each transformation's objects in the order its
    /// handler adds them; the list is built once so callers can enumerate it repeatedly.
    /// </summary>
    public static IReadOnlyList<RelationalObject> Collect(
        IEnumerable<Transformation> transformations,
        string repositoryName,
        string folderName,
        string mappingName)
    {
        return transformations
            .SelectMany(transformation => FromTransformation(transformation, repositoryName, folderName, mappingName))
            .ToList();
    }

    private static IEnumerable<RelationalObject> FromTransformation(
        Transformation transformation,
        string repositoryName,
        string folderName,
        string mappingName)
    {
        // Patterns are tested top to bottom and the first match wins, so the flat-file checks take
        // effect before the broader Source and TargetTransformation cases are tried.
        switch (transformation)
        {
            case InfPcFlatFileSource:
                // Emitting this parent Flat File Definition again would create duplicate staging models.
                return [];
            case Source source:
                return FromSource(source, repositoryName, folderName, mappingName);
            case SourceQualifier sourceQualifier:
                return FromSourceQualifier(sourceQualifier, repositoryName, folderName, mappingName);
            case InfPcLookup lookup:
                return FromLookup(lookup, repositoryName, folderName, mappingName);
            // Flat-file targets are not relational and contribute nothing.
            case InfPcFlatFileTarget:
                return [];
            case TargetTransformation target:
                return FromTarget(target, repositoryName, folderName, mappingName);
            // Any other transformation kind, such as an expression or filter, adds no relational
            // object.
            default:
                return [];
        }
    }

    private static IEnumerable<RelationalObject> FromSource(
        Source source,
        string repositoryName,
        string folderName,
        string mappingName)
    {
        // A source with no table name yields nothing at all, not even an unresolved placeholder.
        if (string.IsNullOrWhiteSpace(source.TableName))
        {
            return [];
        }

        // The role "read" becomes the last segment of the usage id.
        var usage = CreateUsage(
            source,
            source.ConnectionName,
            RelationalObjectUsageDirection.Read,
            "read",
            repositoryName,
            folderName,
            mappingName);

        // One table object; CreateTable makes it unresolved when the connection name is blank or
        // the table name contains a $$ variable.
        return
        [
            CreateTable(
                source.ConnectionName,
                source.Database,
                source.Schema,
                source.TableName,
                "Source table or connection requires runtime resolution.",
                ProjectColumns(source.Columns),
                usage)
        ];
    }

    /// <summary>
    /// No connection name is ever passed here. As a result, every query and session edge from a
    /// source qualifier is unresolved and gets a connection name made up from its usage id.
    /// </summary>
    private static IEnumerable<RelationalObject> FromSourceQualifier(
        SourceQualifier sourceQualifier,
        string repositoryName,
        string folderName,
        string mappingName)
    {
        // A qualifier over a flat file is handled by the flat-file path, not as relational SQL.
        if (sourceQualifier.FlatFileSource != null)
        {
            return [];
        }

        // Because the selector always returns a value, projected precision here is always
        // column.Precision, never DeclaredPrecision.
        var columns = ProjectColumns(sourceQualifier.Columns, column => column.Precision);
        List<RelationalObject> objects = [];

        // Each non-blank SQL slot becomes its own query with a distinct role in its usage id. Only
        // the main query and the session query override get the projected columns, since they
        // define the output rows; pre- and post-SQL get none.
        AddQuery(
            objects,
            sourceQualifier,
            sourceQualifier.SqlQuery,
            "sql-query",
            RelationalObjectUsageDirection.Read,
            repositoryName,
            folderName,
            mappingName,
            columns);
        AddQuery(
            objects,
            sourceQualifier,
            sourceQualifier.PreSql,
            "pre-sql",
            RelationalObjectUsageDirection.Read,
            repositoryName,
            folderName,
            mappingName);
        AddQuery(
            objects,
            sourceQualifier,
            sourceQualifier.PostSql,
            "post-sql",
            RelationalObjectUsageDirection.Read,
            repositoryName,
            folderName,
            mappingName);
        // Session-level SQL is added after the mapping-level SQL, so both appear when both are
        // set.
        AddQuery(
            objects,
            sourceQualifier,
            sourceQualifier.InfPcSession().SessionSqlQueryOverride,
            "session-sql-query",
            RelationalObjectUsageDirection.Read,
            repositoryName,
            folderName,
            mappingName,
            columns);
        AddQuery(
            objects,
            sourceQualifier,
            sourceQualifier.InfPcSession().SessionPreSql,
            "session-pre-sql",
            RelationalObjectUsageDirection.Read,
            repositoryName,
            folderName,
            mappingName);
        AddQuery(
            objects,
            sourceQualifier,
            sourceQualifier.InfPcSession().SessionPostSql,
            "session-post-sql",
            RelationalObjectUsageDirection.Read,
            repositoryName,
            folderName,
            mappingName);
        // Each session override edge becomes one object, with no connection or database supplied.
        objects.AddRange(sourceQualifier.InfPcSession().SessionOverrideEdges.Select(edge =>
            FromSessionEdge(
                sourceQualifier,
                edge,
                null,
                null,
                RelationalObjectUsageDirection.Read,
                repositoryName,
                folderName,
                mappingName,
                columns)));

        return objects;
    }

    private static IEnumerable<RelationalObject> FromLookup(
        InfPcLookup lookup,
        string repositoryName,
        string folderName,
        string mappingName)
    {
        // File-based lookups are skipped entirely, including their session edges.
        if (string.Equals(lookup.SourceType, FlatFileSourceType, StringComparison.OrdinalIgnoreCase))
        {
            // Runtime lookup file/cache names are session deployment parameters, not code objects.
            return [];
        }

        List<RelationalObject> objects = [];
        // LookupColumns is used when it has any entries; otherwise the transformation's general
        // Columns are used.
        var columns = ProjectColumns(ResolveLookupColumns(lookup));
        // This usage is shared by whichever single object the branch below creates, either an
        // override query or a lookup table.
        var usage = CreateUsage(
            lookup,
            lookup.ConnectionName,
            RelationalObjectUsageDirection.Read,
            "lookup",
            repositoryName,
            folderName,
            mappingName);

        // A SQL override takes precedence, so the lookup source table is not also emitted when an
        // override exists.
        if (!string.IsNullOrWhiteSpace(lookup.SqlOverride))
        {
            objects.Add(CreateQuery(
                lookup.ConnectionName,
                lookup.Database,
                DefaultDialect,
                lookup.SqlOverride,
                columns,
                usage,
                "Lookup SQL connection requires runtime resolution."));
        }
        else if (!string.Equals(lookup.SourceType, SourceQualifierSourceType, StringComparison.OrdinalIgnoreCase) &&
            !string.IsNullOrWhiteSpace(lookup.Source))
        {
            // Source may be dotted, e.g. "dw.sales.rates"; any missing database or schema part is
            // taken from the lookup's own Database and Schema.
            var (database, schema, table) =
                SplitQualifiedName(lookup.Source!, lookup.Database, lookup.Schema);
            objects.Add(CreateTable(
                lookup.ConnectionName,
                database,
                schema,
                table,
                "Lookup table or connection requires runtime resolution.",
                columns,
                usage));
        }

        // Unlike source qualifiers, lookup session edges inherit the lookup's connection and
        // database, so they can resolve.
        objects.AddRange(lookup.InfPcSession().SessionOverrideEdges.Select(edge =>
            FromSessionEdge(
                lookup,
                edge,
                lookup.ConnectionName,
                lookup.Database,
                RelationalObjectUsageDirection.Read,
                repositoryName,
                folderName,
                mappingName,
                columns)));

        return objects;
    }

    private static IEnumerable<RelationalObject> FromTarget(
        TargetTransformation target,
        string repositoryName,
        string folderName,
        string mappingName)
    {
        List<RelationalObject> objects = [];
        var columns = ProjectColumns(ResolveTargetColumns(target));
        // A session instance override replaces the mapping table and schema whenever it is
        // non-null. An empty override still wins, and the whitespace check below then skips the
        // table.
        var table = target.InfPcSession().InstanceWriteTargetOverrideTable ?? target.TableName;
        var schema = target.InfPcSession().InstanceWriteTargetOverrideSchema ?? target.SchemaName;

        // When there is no table name, only the target's queries and session edges are emitted.
        if (!string.IsNullOrWhiteSpace(table))
        {
            var usage = CreateUsage(
                target,
                target.ConnectionName,
                RelationalObjectUsageDirection.Write,
                "write",
                repositoryName,
                folderName,
                mappingName);
            objects.Add(CreateTable(
                target.ConnectionName,
                target.Database,
                schema,
                table,
                "Target table or connection requires runtime resolution.",
                columns,
                usage));
        }

        // Target SQL is added after the table object and before the session edges.
        AddTargetQueries(objects, target, repositoryName, folderName, mappingName, columns);
        objects.AddRange(target.InfPcSession().SessionOverrideEdges.Select(edge =>
            FromSessionEdge(
                target,
                edge,
                target.ConnectionName,
                target.Database,
                RelationalObjectUsageDirection.Write,
                repositoryName,
                folderName,
                mappingName,
                columns)));

        return objects;
    }

    /// <summary>
    /// Every target query is a write that uses the target's connection and database. Only
    /// insert-sql and update-override carry columns, and there is no session query-override slot as
    /// there is for source qualifiers.
    /// </summary>
    private static void AddTargetQueries(
        ICollection<RelationalObject> objects,
        TargetTransformation target,
        string repositoryName,
        string folderName,
        string mappingName,
        IReadOnlyList<RelationalObjectProjectedColumn> columns)
    {
        AddQuery(objects, target, target.InsertSql, "insert-sql", RelationalObjectUsageDirection.Write, repositoryName, folderName, mappingName, columns, target.ConnectionName, target.Database);
        AddQuery(objects, target, target.UpdateOverride, "update-override", RelationalObjectUsageDirection.Write, repositoryName, folderName, mappingName, columns, target.ConnectionName, target.Database);
        AddQuery(objects, target, target.PreSql, "pre-sql", RelationalObjectUsageDirection.Write, repositoryName, folderName, mappingName, connectionName: target.ConnectionName, database: target.Database);
        AddQuery(objects, target, target.PostSql, "post-sql", RelationalObjectUsageDirection.Write, repositoryName, folderName, mappingName, connectionName: target.ConnectionName, database: target.Database);
        AddQuery(objects, target, target.InfPcSession().SessionPreSql, "session-pre-sql", RelationalObjectUsageDirection.Write, repositoryName, folderName, mappingName, connectionName: target.ConnectionName, database: target.Database);
        AddQuery(objects, target, target.InfPcSession().SessionPostSql, "session-post-sql", RelationalObjectUsageDirection.Write, repositoryName, folderName, mappingName, connectionName: target.ConnectionName, database: target.Database);
    }

    private static void AddQuery(
        ICollection<RelationalObject> objects,
        Transformation transformation,
        string? sql,
        string role,
        RelationalObjectUsageDirection direction,
        string repositoryName,
        string folderName,
        string mappingName,
        IReadOnlyList<RelationalObjectProjectedColumn>? columns = null,
        string? connectionName = null,
        string? database = null)
    {
        // Null, empty or whitespace SQL adds nothing, so unset slots leave no trace.
        if (string.IsNullOrWhiteSpace(sql))
        {
            return;
        }

        var usage = CreateUsage(
            transformation,
            connectionName,
            direction,
            role,
            repositoryName,
            folderName,
            mappingName);
        // A missing column list becomes an empty one, because CreateQuery needs a non-null list.
        objects.Add(CreateQuery(
            connectionName,
            database,
            DefaultDialect,
            sql,
            columns ?? Array.Empty<RelationalObjectProjectedColumn>(),
            usage,
            "SQL connection requires runtime resolution."));
    }

    /// <summary>
    /// The edge's CallerLineageId, when present, becomes the usage id instead of the generated one;
    /// its Label serves as the role.
    /// </summary>
    private static RelationalObject FromSessionEdge(
        Transformation transformation,
        SessionOverrideEdge edge,
        string? connectionName,
        string? database,
        RelationalObjectUsageDirection direction,
        string repositoryName,
        string folderName,
        string mappingName,
        IReadOnlyList<RelationalObjectProjectedColumn> columns)
    {
        var usage = CreateUsage(
            transformation,
            connectionName,
            direction,
            edge.Label,
            repositoryName,
            folderName,
            mappingName,
            edge.CallerLineageId);
        // Only the two bare forms become tables. For example, "SELECT * FROM dw.sales.orders"
        // gives database dw, schema sales and table orders, while "INSERT INTO orders DEFAULT
        // VALUES" gives the passed database, no schema and table orders.
        if (TryExtractTable(edge.Sql, out var table))
        {
            var (resolvedDatabase, schema, name) = SplitQualifiedName(table, database, null);
            return CreateTable(
                connectionName,
                resolvedDatabase,
                schema,
                name,
                "Session table override or connection requires runtime resolution.",
                columns,
                usage);
        }

        // The edge's own dialect, when set, replaces the default "informatica".
        var dialect = edge.Dialect?.ToString() ?? DefaultDialect;
        return CreateQuery(
            connectionName,
            database,
            dialect,
            edge.Sql,
            columns,
            usage,
            "Session SQL connection requires runtime resolution.");
    }

    private static RelationalObject CreateTable(
        string? connectionName,
        string? database,
        string? schema,
        string table,
        string unresolvedReason,
        IReadOnlyList<RelationalObjectProjectedColumn> columns,
        RelationalObjectUsage usage)
    {
        // The server reference is built even for unresolved tables, using the made-up connection
        // name when none is given.
        var server = new RelationalServerReference(
            RelationalServerKind.ConnectionName,
            ResolveConnectionName(connectionName, usage.Id));
        // A $$ token anywhere in the table name counts as dynamic, e.g. "STG_$$ENV".
        if (string.IsNullOrWhiteSpace(connectionName) || IsDynamic(table))
        {
            return RelationalObject.CreateUnresolvedTable(
                server,
                database,
                schema,
                table,
                unresolvedReason,
                columns,
                usage);
        }

        // Only resolved tables get a full identity of server, database, schema and table.
        var identity = new RelationalObjectIdentity(server, database, schema, table);
        return RelationalObject.CreateTable(
            identity,
            columns,
            new[] { usage });
    }

    private static RelationalObject CreateQuery(
        string? connectionName,
        string? database,
        string dialect,
        string sql,
        IReadOnlyList<RelationalObjectProjectedColumn> columns,
        RelationalObjectUsage usage,
        string unresolvedReason)
    {
        var server = new RelationalServerReference(
            RelationalServerKind.ConnectionName,
            ResolveConnectionName(connectionName, usage.Id));
        // Parameters are listed for resolved and unresolved queries alike; a $$ token in the SQL
        // alone does not make a query unresolved.
        var parameters = ExtractParameterNames(sql);
        if (string.IsNullOrWhiteSpace(connectionName))
        {
            return RelationalObject.CreateUnresolvedQuery(
                server,
                database,
                dialect,
                sql,
                unresolvedReason,
                parameters,
                columns,
                usage);
        }

        return RelationalObject.CreateQuery(
            server,
            database,
            dialect,
            sql,
            parameters,
            columns,
            new[] { usage });
    }

    private static RelationalObjectUsage CreateUsage(
        Transformation transformation,
        string? connectionName,
        RelationalObjectUsageDirection direction,
        string role,
        string repositoryName,
        string folderName,
        string mappingName,
        string? usageId = null)
    {
        // Default id format, e.g. folder "Sales", mapping "m_load", transformation id 12 and role
        // "pre-sql" give "infpc:Sales:m_load:12:pre-sql".
        var id = usageId ?? $"infpc:{folderName}:{mappingName}:{transformation.Id}:{role}";
        // The configuration name is derived from the id, so usages that lack a connection get
        // names that differ per usage id.
        var configurationName = ResolveConnectionName(connectionName, id);
        return new RelationalObjectUsage(
            id,
            RelationalObjectTechnology.InformaticaPowerCenter,
            direction,
            folderName,
            configurationName,
            new RelationalObjectCallSite(
                repositoryName,
                mappingName,
                transformation.Name,
                folderName,
                null,
                null));
    }

    /// <summary>
    /// A whitespace-only connection name counts as missing.
    /// </summary>
    private static string ResolveConnectionName(string? connectionName, string usageId)
    {
        return string.IsNullOrWhiteSpace(connectionName)
            ? $"{UnknownConnectionName}:{usageId}"
            : connectionName;
    }

    /// <summary>
    /// Strips the leading "$$", removes duplicates ignoring case (keeping the first spelling), and
    /// sorts. For example, "$$Start … $$start … $$End" yields ["End", "Start"].
    /// </summary>
    private static IReadOnlyList<string> ExtractParameterNames(string sql)
    {
        return VariableTokenPattern.Matches(sql)
            .Select(match => match.Value[2..])
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(parameter => parameter, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    /// <summary>
    /// Nameless columns are dropped, and the rest are sorted by name ignoring case, so input order
    /// is not kept. Without a selector, precision falls back from DeclaredPrecision to Precision,
    /// and scale from DeclaredScale to Scale.
    /// </summary>
    private static IReadOnlyList<RelationalObjectProjectedColumn> ProjectColumns(
        IEnumerable<Models.Columns.Column> columns,
        Func<Models.Columns.Column, int>? precision = null)
    {
        return columns
            .Where(column => !string.IsNullOrWhiteSpace(column.Name))
            .Select(column => new RelationalObjectProjectedColumn(
                column.Name,
                column.DataType,
                column.ExternalMetadataLength,
                precision?.Invoke(column) ?? column.DeclaredPrecision ?? column.Precision,
                column.DeclaredScale ?? column.Scale,
                column.IsNullable))
            .OrderBy(column => column.Name, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    private static IEnumerable<Models.Columns.Column> ResolveTargetColumns(TargetTransformation target)
    {
        // The ordered target columns win when any exist; projection re-sorts by name either way.
        return target.OrderedTargetColumns.Any()
            ? target.OrderedTargetColumns
            : target.Columns;
    }

    private static IEnumerable<Models.Columns.Column> ResolveLookupColumns(InfPcLookup lookup)
    {
        return lookup.LookupColumns.Any() ? lookup.LookupColumns : lookup.Columns;
    }

    private static bool TryExtractTable(string sql, out string table)
    {
        // The SELECT form is tried before the INSERT form. Both patterns are anchored to the whole
        // text. The SELECT form accepts only a single table name, so extra clauses such as a WHERE
        // make it fail and the SQL stays an opaque query.
        var match = SelectAllPattern.Match(sql);
        if (!match.Success)
        {
            match = InsertDefaultPattern.Match(sql);
        }

        // On failure the out value is an empty string, and callers use it only when the method
        // returns true.
        table = string.Empty;
        if (match.Success)
        {
            // Surrounding whitespace is trimmed, but quotes and brackets stay; SplitQualifiedName
            // removes them later.
            table = match.Groups["table"].Value.Trim();
        }

        return match.Success;
    }

    private static (string? Database, string? Schema, string Table) SplitQualifiedName(
        string name,
        string? defaultDatabase,
        string? defaultSchema)
    {
        // Splits on dots, drops empty or blank parts, then trims quotes and brackets from each
        // part, e.g. "[db].[dbo].[t]" becomes db, dbo, t.
        var parts = name.Split('.', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
            .Select(part => part.Trim('"', '[', ']'))
            .ToArray();
        // With more than three parts, only the last three are kept, e.g. "a.b.c.d" gives b, c, d.
        // With two parts, the database falls back to the default; with one part, both database and
        // schema fall back.
        return parts.Length switch
        {
            >= 3 => (parts[^3], parts[^2], parts[^1]),
            2 => (defaultDatabase, parts[0], parts[1]),
            _ => (defaultDatabase, defaultSchema, parts[0])
        };
    }

    /// <summary>
    /// Used only for table names; queries with variables stay resolvable when a connection is
    /// given.
    /// </summary>
    private static bool IsDynamic(string value)
    {
        return VariableTokenPattern.IsMatch(value);
    }
}
