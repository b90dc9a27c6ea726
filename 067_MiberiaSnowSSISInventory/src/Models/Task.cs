/*
 * Models one control-flow task and its nesting. A task can hold subtasks, data flow components,
 * SQL text, result and parameter bindings, and its own variables. GetVariableDeclarations joins
 * the DECLARE line of each variable in this task, one per line. SQL generation for the task and
 * for a list of child tasks is delegated to a new TaskSqlGenerator.
 */
using System.Collections.Generic;
using System.Text;
using Miberia.Snow.SSISInventory.Services;

namespace Miberia.Snow.SSISInventory.Models;

public class Task
{
    public string Name { get; set; }
    public string TaskId { get; set; }
    public string RefID { get; set; }
    public string ParentContainer { get; set; }
    public string ParentContainerName { get; set; }
    public string TaskType { get; set; }
    public string ConnectionId { get; set; }
    public int ExecutionOrder { get; set; }
    public bool ContainsSQLCode { get; set; }
    public string SqlCommand { get; set; }
    public List<ResultBinding> ResultBindings { get; set; } = new();
    public List<ParameterBinding> ParameterBindings { get; set; } = new();
    public List<DataFlowComponent> DataFlowComponents { get; set; } = new();
    public bool Disabled { get; set; }
    public string Description { get; set; }
    public List<Task> SubTasks { get; set; } = new();
    public List<Variable> Variables { get; set; } = new();

    /// <summary>
    /// Covers this task's own Variables only; variables in SubTasks are not included. No variables
    /// gives an empty string.
    /// </summary>
    public string GetVariableDeclarations()
    {
        var sb = new StringBuilder();
        foreach (var variable in Variables)
        {
            sb.AppendLine(variable.GetDeclaration());
        }
        return sb.ToString();
    }

    /// <summary>
    /// The sequence prefix is passed through unchanged, and it defaults to empty for a top-level
    /// call.
    /// </summary>
    public string GenerateSql(string sequencePrefix = "") => new TaskSqlGenerator().GenerateSql(this, sequencePrefix);

    public string GenerateChildTasksSql(List<Task> childTasks, string sequencePrefix) => new TaskSqlGenerator().GenerateChildTasksSql(childTasks, sequencePrefix);
}
