/*
 * Produces a task configuration for pipeline tasks, listing each OLE DB destination the task
 * writes to as a table to monitor. A search walks the task's components. For every OLE DB
 * destination it reads the table and schema from the OpenRowset property and the database from the
 * first connection, resolved through the shared context. The task name falls back to its RefId
 * when no object name is set.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation;

/// <summary>
/// Collects and organizes the tables a task will be writing to, when a Pipeline component is used.
/// </summary>
[Export(typeof(ITableReferenceCollector))]
public class PipelineCollector : ITableReferenceCollector
{
    private const string MicrosoftOleDbDestinationComponentId = "Microsoft.OLEDBDestination";
    private const string OpenRowsetPropertyName = "OpenRowset";
    public string ElementKind => "Microsoft.Pipeline";

    public TaskConfig CollectInfoForTask(DtsxControlFlowExecutable dtsxControlFlowExecutable, ConfiguratorGeneratorContext ctx)
    {
        TaskConfig taskConfig = null;

        // Without a DTSID no configuration is built and null is returned, so the task is left out
        // of the instrumentation.
        if (dtsxControlFlowExecutable.DTSID.HasValue)
        {
            var tableReferenceCollector = CollectFromDestinationComponents(dtsxControlFlowExecutable, ctx);
            taskConfig = new TaskConfig(
                dtsxControlFlowExecutable.ObjectName.Value?.AsString() ?? dtsxControlFlowExecutable.RefId.AsString(),
                dtsxControlFlowExecutable.RefId.AsString(),
                dtsxControlFlowExecutable.DTSID.Value.AsString(),
                tableReferenceCollector);
        }

        return taskConfig;
    }

    private static List<TableToMonitor> CollectFromDestinationComponents(
        DtsxControlFlowExecutable dtsxControlFlowExecutable,
        ConfiguratorGeneratorContext ctx)
    {
        var tablesToMonitor = new List<TableToMonitor>();
        new Searcher
        {
            Spec = Spec.New<DtsxComponent>(
            component =>
            {
                if (component.ComponentClassID.Value.AsString() == MicrosoftOleDbDestinationComponentId)
                {
                    ProcessOleDbDestination(ctx, component, tablesToMonitor);
                }
            })
        }.Execute(dtsxControlFlowExecutable);

        return tablesToMonitor;
    }

    private static void ProcessOleDbDestination(
        ConfiguratorGeneratorContext ctx,
        DtsxComponent component,
        List<TableToMonitor> tablesToMonitor)
    {
        // Get schema.tableName from OpenRowset
        string tableName = null, schemaName = null;
        // If OpenRowset is absent, table and schema stay null, but the destination is still added.
        var openRowset = component.Properties.FirstOrDefault(prop => prop.Name.Value.AsString() == OpenRowsetPropertyName);
        if (openRowset is not null)
        {
            var splittedInfo = SsisNameUtilities.SplitQualifiedName(openRowset.TextContents.Value.AsString());
            // The last two parts are taken as schema and table, so for a three-part name the first
            // part is ignored. A single part gives only the table, and zero parts leave both null.
            if (splittedInfo.Length >= 2)
            {
                schemaName = splittedInfo[^2];
                tableName = splittedInfo[^1];
            }
            else if (splittedInfo.Length == 1)
            {
                tableName = splittedInfo[0];
            }
        }

        // Get database name
        string databaseName = null;
        // A component with no connections gets a null database name, and only the first connection
        // is considered.
        if (component.Connections.Count > 0)
        {
            var connectionId = component.Connections[0].ConnectionManagerID.Value.AsString();
            // When the ID resolves, the manager's object name replaces the raw ID; otherwise the
            // ID itself is parsed.
            if (ctx.TryGetConnectionManager(connectionId, out var connManager))
            {
                connectionId = connManager.ObjectName.Value.AsString() ?? string.Empty;
            }

            // Keeps only the text inside a trailing bracket pair, so Conn[Sales] becomes Sales; a
            // value without a trailing bracket pair is left unchanged.
            databaseName = Regex.Replace(connectionId, @"^.*\[([^]]*)\]$", "$1");
        }

        tablesToMonitor.Add(new TableToMonitor(tableName, schemaName, string.Empty, databaseName));
    }
}
