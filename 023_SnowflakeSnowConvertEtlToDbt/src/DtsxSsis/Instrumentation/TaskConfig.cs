/*
 * Holds the immutable result of collecting one task's monitored tables and serializes it as XML.
 * The output is a TaskConfig element with the task's attributes and one TableToMonitor child for
 * each table, ordered by table name.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation;

public class TableToMonitor(
    string name,
    string schema,
    string databaseName,
    string connectionManagerId
)
{
    public string Name { get; } = name;
    public string Schema { get; } = schema;
    public string DatabaseName { get; } = databaseName;
    public string ConnectionManagerId { get; } = connectionManagerId;

    /// <summary>
    /// Writes Name, Schema and ConnectionManagerId as attributes; DatabaseName is kept on the
    /// object but not written.
    /// </summary>
    public void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("TableToMonitor");

        writer.WriteAttributeString("Name", Name);
        writer.WriteAttributeString("Schema", Schema);
        writer.WriteAttributeString("ConnectionManagerId", ConnectionManagerId);
        writer.WriteEndElement();
    }
}

public class TaskConfig(
    string taskName,
    string taskRefId,
    string taskGuid,
    IReadOnlyList<TableToMonitor> tables
)
{
    public string TaskName { get; } = taskName;
    public string TaskRefId { get; } = taskRefId;
    public string TaskGuid { get; } = taskGuid;
    public IReadOnlyList<TableToMonitor> Tables { get; } = tables;

    public void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("TaskConfig");

        writer.WriteAttributeString("TaskName", TaskName);
        writer.WriteAttributeString("TaskRefId", TaskRefId);
        writer.WriteAttributeString("TaskGuid", TaskGuid);

        // OrderBy is stable, so entries with equal names keep their list order, and the same input
        // list always produces the same output.
        foreach (var table in Tables.OrderBy(tableInfo => tableInfo.Name))
        {
            table.WriteTo(writer);
        }
        writer.WriteEndElement();
    }
}
