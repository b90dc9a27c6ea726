/*
 * Turns the transformations of one SSIS data flow into relational objects. Sources and lookups
 * become reads and targets become writes. Each one is a concrete table, a SQL query, or an
 * unresolved table or query when a variable supplies the name or text. Every object gets a usage
 * record built from the shared context, a server resolved through the connection manager service,
 * and a column projection. Collect then flags objects from sources whose connection is a static
 * SQL Server connection.
 */
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.RelationalInventory;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis
{
    public static class SsisRelationalObjectCollector
    {
        /// <summary>
        /// Property name matched case-insensitively against a connection manager's property
        /// expressions; a match means an expression sets the connection string.
        /// </summary>
        private const string ConnectionStringPropertyName = "ConnectionString";
        /// <summary>
        /// Connection name used in usages and unresolved server references when a transformation
        /// has no connection manager id.
        /// </summary>
        private const string UnknownConnectionName = "connection_manager";

        /// <summary>
        /// Returns at most one object per transformation, in input order. Transformations of other
        /// kinds, and ones whose handler returns null, are skipped without error.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<RelationalObject> Collect(
            System.Collections.Generic.IEnumerable<Transformation> transformations,
            SsisRelationalObjectCollectContext context)
        {
            var relationalObjects = new System.Collections.Generic.List<RelationalObject>();

            foreach (var transformation in transformations)
            {
                RelationalObject? relationalObject = transformation switch
                {
                    SsisSourceTransformation source => FromSource(source, context),
                    SsisLookupTransformation lookup => FromLookup(lookup, context),
                    TargetTransformation target => FromTarget(target, context),
                    _ => null
                };

                if (relationalObject is not null)
                {
                    // Stamping runs after creation, so the SQL Server flag applies to whichever
                    // shape (table, query or unresolved) the handler produced.
                    relationalObjects.Add(StampSqlServerSource(relationalObject, transformation, context));
                }
            }

            return relationalObjects;
        }

        /// <summary>
        /// Picks the object shape from AccessMode. A non-blank command in mode 2 gives a
        /// parameterised query. Mode 3 gives a query, or an unresolved query when there is no text.
        /// Any other mode, including mode 2 with blank text, falls through to table handling.
        /// </summary>
        private static RelationalObject? FromSource(
            SsisSourceTransformation source,
            SsisRelationalObjectCollectContext? context = null)
        {
            var usage = CreateUsage(
                source,
                source.ConnectionManagerId,
                RelationalObjectUsageDirection.Read,
                "source",
                context);
            var server = ResolveServer(source.ConnectionManagerId, usage.ConnectionName, context);
            var projectedColumns = ProjectColumns(ResolveSourceColumns(source));

            // SQL Command
            if (source.AccessMode == "2" && !string.IsNullOrWhiteSpace(source.SqlQuery))
            {
                // Parameter names become a stable list: blanks are dropped, duplicates removed and
                // the rest sorted ordinally, so bindings @b, @a, @b and an empty name yield @a,
                // @b.
                return RelationalObject.CreateQuery(
                    server,
                    source.DatabaseName,
                    context?.SourceDialect,
                    source.SqlQuery!,
                    source.ParameterBindings
                        .Select(binding => binding.ParameterName)
                        .Where(parameter => !string.IsNullOrWhiteSpace(parameter))
                        .Distinct(System.StringComparer.Ordinal)
                        .OrderBy(parameter => parameter, System.StringComparer.Ordinal)
                        .ToList(),
                    projectedColumns,
                    [usage]);
            }

            // SQL Command (direct query or from variable)
            if (source.AccessMode == "3")
            {
                if (!string.IsNullOrWhiteSpace(source.SqlQuery))
                {
                    return RelationalObject.CreateQuery(server, source.DatabaseName, context?.SourceDialect, source.SqlQuery!, System.Array.Empty<string>(), projectedColumns, [usage]);
                }
                // With no inline text, the variable's name stands in for the SQL. Without a
                // variable it falls back to TableName, then to the literal sql_command_variable.
                var unresolvedSql = ResolveVariableExpression(source.SqlCommandVariableReference, source.TableName, "sql_command_variable");
                return RelationalObject.CreateUnresolvedQuery(server, source.DatabaseName, context?.SourceDialect, unresolvedSql, "SQL command is supplied by an SSIS variable.", System.Array.Empty<string>(), projectedColumns, usage);
            }

            // AccessMode 0 = Table/View, AccessMode 1 = Table (variable)
            var tableName = ResolveVariableExpression(source.TableNameVariableReference, source.TableName, "table_variable");
            // A table name containing $$ or @[ is treated as an expression, so even mode 0
            // produces an unresolved table.
            if (source.AccessMode == "1" || IsDynamic(tableName))
            {
                return RelationalObject.CreateUnresolvedTable(server, source.DatabaseName, source.SchemaName, tableName, "Table name is supplied by an SSIS variable.", projectedColumns, usage);
            }
            // Only reached for a static name; a blank TableName yields no object rather than a
            // table with an empty name.
            if (string.IsNullOrWhiteSpace(source.TableName))
                return null;
            var identity = new RelationalObjectIdentity(server, source.DatabaseName, source.SchemaName, source.TableName);
            return RelationalObject.CreateTable(identity, projectedColumns, [usage]);
        }

        private static RelationalObject? FromLookup(
            SsisLookupTransformation lookup,
            SsisRelationalObjectCollectContext? context = null)
        {
            // Only lookups with a SQL override produce an object; the rest return null and are
            // left out of the collection.
            if (string.IsNullOrWhiteSpace(lookup.SqlOverride)) return null;
            var usage = CreateUsage(
                lookup,
                lookup.ConnectionManagerId,
                RelationalObjectUsageDirection.Read,
                "lookup",
                context);
            return RelationalObject.CreateQuery(
                ResolveServer(lookup.ConnectionManagerId, usage.ConnectionName, context),
                lookup.DatabaseName,
                context?.SourceDialect,
                lookup.SqlOverride!,
                System.Array.Empty<string>(),
                ProjectColumns(lookup.LookupColumns),
                [usage]);
        }

        /// <summary>
        /// Follows the same shape rules as sources but records a write. The database falls back to
        /// the connection's initial catalog, and there is no variable-sourced query mode.
        /// </summary>
        private static RelationalObject? FromTarget(
            TargetTransformation target,
            SsisRelationalObjectCollectContext? context = null)
        {
            var usage = CreateUsage(
                target,
                target.ConnectionManagerId,
                RelationalObjectUsageDirection.Write,
                "target",
                context);
            var server = ResolveServer(target.ConnectionManagerId, usage.ConnectionName, context);
            var database = ResolveDatabase(target.Database, target.ConnectionManagerId, context);
            var projectedColumns = ProjectColumns(ResolveTargetColumns(target));

            // SQL query target (AccessMode 2)
            if (target.AccessMode == "2" && !string.IsNullOrWhiteSpace(target.SqlQuery))
            {
                return RelationalObject.CreateQuery(server, database, context?.SourceDialect, target.SqlQuery!, System.Array.Empty<string>(), projectedColumns, [usage]);
            }

            // The target_table placeholder keeps IsDynamic from receiving null. It only reaches
            // the output through the mode 1 unresolved branch, because a blank TableName otherwise
            // returns null below.
            var tableName = target.TableName ?? "target_table";
            if (target.AccessMode == "1" || IsDynamic(tableName))
            {
                return RelationalObject.CreateUnresolvedTable(server, database, target.SchemaName, tableName, "Target table name is supplied by an SSIS variable.", projectedColumns, usage);
            }
            if (string.IsNullOrWhiteSpace(target.TableName)) return null;
            var identity = new RelationalObjectIdentity(server, database, target.SchemaName, target.TableName);
            return RelationalObject.CreateTable(identity, projectedColumns, [usage]);
        }

        /// <summary>
        /// Only source transformations are flagged; lookups and targets come back unchanged even on
        /// a SQL Server connection. The flag is set on a copy made by the record with-expression.
        /// </summary>
        private static RelationalObject StampSqlServerSource(
            RelationalObject relationalObject,
            Transformation transformation,
            SsisRelationalObjectCollectContext? context)
        {
            if (transformation is not SsisSourceTransformation source ||
                !IsStaticSqlServerConnection(source.ConnectionManagerId, context))
            {
                return relationalObject;
            }
            return relationalObject with { SqlServerIngestionSource = true };
        }

        /// <summary>
        /// A connection counts as static only when all of these hold: its id is non-blank, the
        /// manager is found for this executable and package, no property expression drives its
        /// ConnectionString, and the detector accepts its creation name and connection string.
        /// </summary>
        private static bool IsStaticSqlServerConnection(
            string connectionManagerId,
            SsisRelationalObjectCollectContext? context)
        {
            if (string.IsNullOrWhiteSpace(connectionManagerId)) return false;
            var connectionManager = context!.ConnectionManagerService.GetConnectionManager(
                connectionManagerId,
                context.ExecutableDtsId ?? string.Empty,
                context.PackagePath);
            if (connectionManager is null || HasConnectionStringExpression(connectionManager)) return false;

            var connectionString = connectionManager?.ObjectData?.ConnectionManager.Value?.ConnectionString.Value?.AsString();
            return SqlServerIngestionSourceDetector.IsStaticSqlServerSource(
                connectionManager!.CreationName.AsString(), connectionString);
        }

        private static bool HasConnectionStringExpression(
            DtsxExecutableConnectionManager connectionManager) =>
            connectionManager.PropertyExpressions.Any(expression =>
                string.Equals(expression.Name.Value.AsString(), ConnectionStringPropertyName, System.StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Builds the usage id from the package file name, data flow, transformation id and role.
        /// For package path pkgs/Load.dtsx, data flow DFT and transformation 7 acting as a source,
        /// the id is ssis:Load:DFT:7:source.
        /// </summary>
        private static RelationalObjectUsage CreateUsage(
            Transformation transformation,
            string connectionManagerId,
            RelationalObjectUsageDirection direction,
            string role,
            SsisRelationalObjectCollectContext context)
        {
            var packageName = System.IO.Path.GetFileNameWithoutExtension(context.PackagePath);
            var connectionName = ResolveConnectionName(connectionManagerId, context);
            return new RelationalObjectUsage(
                $"ssis:{packageName}:{context.DataFlowName}:{transformation.Id}:{role}",
                RelationalObjectTechnology.Ssis,
                direction,
                packageName,
                connectionName,
                new RelationalObjectCallSite(
                    packageName,
                    context.DataFlowName,
                    transformation.Name));
        }

        /// <summary>
        /// Prefers the connection manager's object name, then the raw id when the manager or its
        /// name is missing. This lookup uses the id and package path alone, without the executable
        /// id.
        /// </summary>
        private static string ResolveConnectionName(
            string connectionManagerId,
            SsisRelationalObjectCollectContext context)
        {
            if (string.IsNullOrWhiteSpace(connectionManagerId))
            {
                return UnknownConnectionName;
            }
            return context.ConnectionManagerService
                .GetConnectionManager(connectionManagerId, context.PackagePath)?
                .ObjectName
                .Value?
                .AsString()
            ?? connectionManagerId;
        }

        /// <summary>
        /// Returns a resolved host when the service reports a non-blank server name; otherwise the
        /// reference carries the connection name with the ConnectionName kind.
        /// </summary>
        private static RelationalServerReference ResolveServer(
            string connectionManagerId,
            string connectionName,
            SsisRelationalObjectCollectContext? context)
        {
            if (!string.IsNullOrWhiteSpace(connectionManagerId) &&
                context!.ConnectionManagerService.TryGetServerName(
                    connectionManagerId,
                    context.ExecutableDtsId ?? string.Empty,
                    context.PackagePath,
                    out var serverName) &&
                !string.IsNullOrWhiteSpace(serverName))
            {
                return new RelationalServerReference(
                    RelationalServerKind.ResolvedHost,
                    serverName!);
            }
            return new RelationalServerReference(RelationalServerKind.ConnectionName, connectionName);
        }

        /// <summary>
        /// An explicit database wins. With no database and no connection id, the value stays as
        /// given; otherwise the initial catalog reported by the service is returned.
        /// </summary>
        private static string? ResolveDatabase(
            string? database,
            string? connectionManagerId,
            SsisRelationalObjectCollectContext? context)
        {
            if (!string.IsNullOrWhiteSpace(database) || string.IsNullOrWhiteSpace(connectionManagerId))
            {
                return database;
            }
            context!.ConnectionManagerService.TryGetInitialCatalog(
                connectionManagerId,
                context.ExecutableDtsId ?? string.Empty,
                context.PackagePath,
                out var initialCatalog);
            return initialCatalog;
        }
        /// <summary>
        /// Drops unnamed columns and sorts the rest by name, ignoring case. Each attribute is taken
        /// from external metadata first; precision and scale then try the declared value, then the
        /// plain one. For example, external precision null, declared 18 and plain 10 gives 18.
        /// </summary>
        private static System.Collections.Generic.IReadOnlyList<RelationalObjectProjectedColumn> ProjectColumns(
            System.Collections.Generic.IEnumerable<Column> columns) =>
            columns
                .Where(column => !string.IsNullOrWhiteSpace(column.Name))
                .Select(column => new RelationalObjectProjectedColumn(
                    column.Name,
                    column.ExternalMetadataDataType ?? column.DataType,
                    column.ExternalMetadataLength,
                    column.ExternalMetadataPrecision ?? column.DeclaredPrecision ?? column.Precision,
                    column.ExternalMetadataScale ?? column.DeclaredScale ?? column.Scale,
                    column.IsNullable))
                .OrderBy(column => column.Name, System.StringComparer.OrdinalIgnoreCase)
                .ToList();

        /// <summary>
        /// Output columns are preferred; the general column list is used only when there are none.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Column> ResolveSourceColumns(
            SsisSourceTransformation source)
        {
            return source.OutputColumns.Any()
                ? source.OutputColumns
                : source.Columns;
        }

        /// <summary>
        /// Ordered target columns are preferred, with a fallback to the general column list when
        /// that sequence is empty.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Column> ResolveTargetColumns(
            TargetTransformation target)
        {
            return target.OrderedTargetColumns.Any()
                ? target.OrderedTargetColumns
                : target.Columns;
        }

        /// <summary>
        /// Every call passes a literal defaultExpression, so the result is never null. A blank
        /// variable name falls through to the fallback: with no variable and TableName dbo.Orders,
        /// the result is dbo.Orders.
        /// </summary>
        private static string? ResolveVariableExpression(
            EtlToDbt.Variables.EtlVariableReference? variableReference,
            string? fallback,
            string defaultExpression)
        {
            if (!string.IsNullOrWhiteSpace(variableReference?.ReferencedVariable.Name))
            {
                return variableReference!.ReferencedVariable.Name;
            }
            return fallback ?? defaultExpression;
        }

        /// <summary>
        /// Uses an ordinal substring test for the $$ and @[ markers; any text without them counts
        /// as static.
        /// </summary>
        private static bool IsDynamic(string value) =>
            value.Contains("$$", System.StringComparison.Ordinal) ||
            value.Contains("@[", System.StringComparison.Ordinal);
    }
}
