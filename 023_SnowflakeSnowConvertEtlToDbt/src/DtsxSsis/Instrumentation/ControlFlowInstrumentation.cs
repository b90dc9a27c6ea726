/*
 * Holds the task configurations gathered from one package and writes them as a single
 * ControlFlowInstrumentation XML element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Instrumentation;

public class ControlFlowInstrumentation
{
    public ControlFlowInstrumentation(IReadOnlyList<TaskConfig> tasks)
    {
        Tasks = tasks;
    }

    public IReadOnlyList<TaskConfig> Tasks { get; }

    public void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("ControlFlowInstrumentation");
        // Sorting by task name keeps the output order fixed regardless of discovery order.
        foreach (var task in Tasks.OrderBy(task => task.TaskName))
        {
            task.WriteTo(writer);
        }

        writer.WriteEndElement();
    }
}
