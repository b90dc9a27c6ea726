/*
 * Collects, for one Execute SQL task in a DTSX control flow, the tables its SQL touches and
 * returns them with the task's name, refId and DTSID as a TaskConfig. CollectInfoForTask resolves
 * the task's connection manager through the context, takes the database from the connection
 * string's initial catalog, parses the sanitized SQL and hands the tree to ProcessQueryTree. That
 * search adds schema-qualified table names directly. For EXEC calls it finds the procedure among
 * the calculator's object references and adds each object that procedure references. Every entry
 * carries the connection manager's object name and goes into one list that is never de-duplicated.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.SqlProcessing;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation;

/// <summary>
/// MEF exports the class as ITableReferenceCollector and builds it through the
/// ImportingConstructor, which supplies both services.
/// </summary>
[Export(typeof(ITableReferenceCollector))]
public class SqlTaskCollector : ITableReferenceCollector
{
    private readonly IEtlSqlProcessor sqlProcessor;
    private readonly IObjectReferenceCalculator referenceCalculator;

    [ImportingConstructor]
    public SqlTaskCollector(
        IEtlSqlProcessor sqlProcessor,
        IObjectReferenceCalculator referenceCalculator
    )
    {
        this.sqlProcessor = sqlProcessor;
        this.referenceCalculator = referenceCalculator;
    }

    public string ElementKind => "Microsoft.ExecuteSQLTask";

    public TaskConfig? CollectInfoForTask(
        DtsxControlFlowExecutable dtsxControlFlowExecutable,
        ConfiguratorGeneratorContext ctx
    )
    {
        // Stays null only when the executable has no DTSID. Every other path returns a TaskConfig,
        // with an empty table list when the task data is not DtsxSqlTaskData, the connection
        // cannot be resolved, there is no statement, or parsing reports any error.
        TaskConfig? configuredTask = null;
        if (dtsxControlFlowExecutable.DTSID is { Value: { } executableDtsId })
        {
            string? database = null;
            string connectionManagerName = string.Empty;
            List<TableToMonitor> tablesToMonitor = [];

            if (
                dtsxControlFlowExecutable.ObjectData.Count > 0
                && dtsxControlFlowExecutable.ObjectData[0] is DtsxSqlTaskData dtsxSqlTaskData
                && dtsxSqlTaskData.Connection is { Value: { } connectionId }
                && ctx.TryGetConnectionManager(
                    connectionId.AsString(),
                    out DtsxExecutableConnectionManager? connectionManagerInstance
                )
            )
            {
                if (dtsxSqlTaskData.SqlStatementSource is { Value: { } sqlCommand })
                {
                    string connectionString =
                        connectionManagerInstance.ObjectData.ConnectionManager.Value?.ConnectionString.Value?.AsString()
                        ?? string.Empty;
                    connectionManagerName =
                        connectionManagerInstance.ObjectName.Value?.AsString() ?? string.Empty;

                    // When database ends null or empty, two-part names and EXEC calls add nothing,
                    // because both paths require a database.
                    Dtsx.AST.Utils.TryGetInitialCatalogFromConnectionString(connectionString, out database);

                    string sanitizedSqlForParsing = SqlPlaceholderUtils.SanitizeSqlForParsing(
                        sqlCommand.AsString()
                    );
                    // A parse result with any errors contributes no tables.
                    if (
                        sqlProcessor.ParseSqlQuery(sanitizedSqlForParsing, "dummy.sql") is { } parsed
                        && parsed.Errors.Count == 0
                    )
                    {
                        ProcessQueryTree(
                            parsed,
                            database,
                            connectionManagerInstance,
                            connectionManagerName,
                            tablesToMonitor
                        );
                    }
                }
            }

            string taskRefId = dtsxControlFlowExecutable.RefId.AsString();
            // Falls back to the refId when the task has no ObjectName.
            string taskName = dtsxControlFlowExecutable.ObjectName.Value?.AsString() ?? taskRefId;
            configuredTask = new TaskConfig(
                taskName,
                taskRefId,
                executableDtsId.AsString(),
                tablesToMonitor
            );
        }

        return configuredTask;
    }

    private void ProcessQueryTree(
        AstSource parsed,
        string? database,
        DtsxExecutableConnectionManager connectionManagerInstance,
        string connectionManagerId,
        List<TableToMonitor> tablesToMonitor
    )
    {
        // The specs are combined with |, so one walk of the tree calls the matching handler for
        // table factors, referenced names, INSERT targets, UPDATE targets and EXEC statements. The
        // argument named connectionManagerId holds the connection manager's object name.
        var searcher = new Searcher()
        {
            Spec =
                Spec.New<SqlTableOrQueryFactor>(tbl =>
                    AddEntryForName(tbl.TableOrQuery, connectionManagerId, database, tablesToMonitor)
                )
                | Spec.New<SqlReferencedName>(refName =>
                    AddEntryForName(refName, connectionManagerId, database, tablesToMonitor)
                )
                | Spec.New<SqlInsertionTargetName>(insertName =>
                    AddEntryForName(
                        insertName.InsertionTarget,
                        connectionManagerId,
                        database,
                        tablesToMonitor
                    )
                )
                | Spec.New<SqlUpdateTargetName>(updateName =>
                    AddEntryForName(
                        updateName.NameTarget,
                        connectionManagerId,
                        database,
                        tablesToMonitor
                    )
                )
                | Spec.New<SqlExecute>(execute =>
                    ProcessStoredProcedureCall(
                        database,
                        connectionManagerId,
                        tablesToMonitor,
                        execute
                    )
                ),
        };

        searcher.Execute<Compound>(parsed.Root);
    }

    private void ProcessStoredProcedureCall(
        string? database,
        string connectionManagerId,
        List<TableToMonitor> tablesToMonitor,
        SqlExecute sql
    )
    {
        // Only T-SQL EXEC bodies are handled, the module name must have exactly two parts, and a
        // database must be known.
        if (sql.ExecuteBody is not TSqlExecuteBody tSqlExecuteBody)
            return;

        var name = tSqlExecuteBody.ModuleName.Name.Names.ToArray();
        if (name.Length != 2 || string.IsNullOrEmpty(database))
            return;
        // Example: EXEC [dbo].[LoadOrders] with database Sales yields Sales.dbo.LoadOrders.
        string reference = $"{database}.{RemoveAngleBrackets(name[0])}.{RemoveAngleBrackets(name[1])}";

        // Each matching reference adds its referenced object with that reference's own database,
        // not the connection's database.
        foreach (var calledObject in LocateObjectReferences(reference))
        {
            tablesToMonitor.Add(
                new TableToMonitor(
                    calledObject.ReferencedElementName,
                    calledObject.ReferencedElementSchema,
                    calledObject.ReferencedElementDatabase,
                    connectionManagerId
                )
            );
        }
    }

    private IEnumerable<Reference> LocateObjectReferences(string fullName)
    {
        foreach (var reference in referenceCalculator.GetObjectReferences(true))
        {
            string calledObjectFullName = RemoveParametersFromName(
                reference.CallerCodeUnitFullName
            );
            if (
                calledObjectFullName.Equals(
                    fullName,
                    StringComparison.InvariantCultureIgnoreCase
                )
            )
                yield return reference;
        }
    }

    /// <summary>
    /// Cuts at the first '(', so a name with no parenthesis is returned unchanged.
    /// </summary>
    private static string RemoveParametersFromName(string nameToSearch)
    {
        int parenthesesIndex = nameToSearch.IndexOf('(');
        if (parenthesesIndex != -1)
        {
            nameToSearch = nameToSearch.Substring(0, parenthesesIndex);
        }

        return nameToSearch;
    }

    /// <summary>
    /// Strips one enclosing pair of square brackets only when the string both starts with '[' and
    /// ends with ']'. For example, [dbo] gives dbo, [dbo stays as it is, and [] gives an empty
    /// string.
    /// </summary>
    private static string RemoveAngleBrackets(string input)
    {
        if (input.Length >= 2 && input[0] == '[' && input[^1] == ']')
        {
            return input.Substring(1, input.Length - 2);
        }
        return input;
    }

    /// <summary>
    /// Records only two-part names, as schema.table under the connection's database. dbo.Orders
    /// with database Sales adds Orders/dbo/Sales, while Orders or Sales.dbo.Orders add nothing.
    /// Parts are used as the name gives them, without the bracket stripping applied to EXEC
    /// targets, and a table referenced twice is added twice.
    /// </summary>
    private static void AddEntryForName(
        SqlName name,
        string connectionManagerId,
        string? database,
        List<TableToMonitor> tablesToMonitor
    )
    {
        string[] fullQualifiedName = name.Names.ToArray();

        if (fullQualifiedName.Length == 2 && !string.IsNullOrEmpty(database))
        {
            tablesToMonitor.Add(
                new TableToMonitor(
                    fullQualifiedName[1],
                    fullQualifiedName[0],
                    database,
                    connectionManagerId
                )
            );
        }
    }
}
