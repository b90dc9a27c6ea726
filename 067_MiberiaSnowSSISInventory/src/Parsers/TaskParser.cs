using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Models;
using Miberia.Snow.SSISInventory.Models.Enums;
using TaskModel = Miberia.Snow.SSISInventory.Models.Task;

namespace Miberia.Snow.SSISInventory.Parsers;

/// <summary>
/// Parser for SSIS task elements.
/// </summary>
public class TaskParser : BaseParser
{
    /// <summary>
    /// One component parser is shared by every Parse call on this instance, so its ErrorMessages
    /// persist across tasks and are copied again each time another data flow task is parsed.
    /// </summary>
    private readonly DataFlowComponentParser _dataFlowComponentParser;

    /// <summary>
    /// Initializes a new instance of the <see cref="TaskParser"/> class.
    /// </summary>
    public TaskParser()
    {
        _dataFlowComponentParser = new DataFlowComponentParser();
    }

    /// <summary>
    /// Parses a task element from the SSIS package.
    /// </summary>
    /// <param name="executable">The executable XElement to parse</param>
    /// <param name="package">The parent package model to update</param>
    /// <param name="parentContainer">The ID of the parent container</param>
    /// <param name="parentContainerName">The name of the parent container</param>
    /// <param name="disabled">Whether the task is disabled</param>
    /// <returns>The parsed task model</returns>
    public TaskModel Parse(
        XElement executable,
        Package package,
        string parentContainer,
        string parentContainerName,
        bool disabled = false)
    {
        // Failures never throw to the caller. Each one adds a message to ErrorMessages and returns
        // a placeholder task, so callers must check ErrorMessages to tell a real task from a stub.
        if (executable == null)
        {
            var message = "Executable element cannot be null";
            ErrorMessages.Add(message);
            return new TaskModel { Name = "Unknown", TaskType = "Unknown" };
        }

        if (package == null)
        {
            var message = "Package cannot be null";
            ErrorMessages.Add(message);
            return new TaskModel { Name = "Unknown", TaskType = "Unknown" };
        }

        try
        {
            // Extract basic properties
            string createName = GetAttributeValue(executable, "CreationName", dts);
            string name = GetAttributeValue(executable, "ObjectName", dts);
            string description = GetAttributeValue(executable, "Description", dts);
            string dtsId = GetAttributeValue(executable, "DTSID", dts);
            string refId = GetAttributeValue(executable, "refId", dts);

            // Create task model
            var task = new TaskModel
            {
                Name = name,
                TaskId = dtsId,
                TaskType = createName,
                ParentContainer = parentContainer,
                ParentContainerName = parentContainerName,
                Description = description,
                RefID = refId,
                Disabled = disabled
            };

            // Handle specific task types
            if (createName == "Microsoft.Pipeline")
            {
                // Data Flow Task
                try
                {
                    // A data flow failure is logged but the partly filled task is still returned,
                    // not the "Error" placeholder.
                    ProcessDataFlowTask(executable, package, task, parentContainerName);

                    // Add any errors from data flow component parsing
                    if (_dataFlowComponentParser.ErrorMessages?.Any() == true)
                    {
                        ErrorMessages.AddRange(_dataFlowComponentParser.ErrorMessages);
                    }
                }
                catch (Exception ex)
                {
                    var message = $"Error processing data flow task {name}: {ex.Message}";
                    ErrorMessages.Add(message);
                }
            }
            else if (createName == "Microsoft.ExecuteSQLTask")
            {
                // SQL Task
                task.ContainsSQLCode = true;

                try
                {
                    ProcessSqlTask(executable, package, task);
                }
                catch (Exception ex)
                {
                    var message = $"Error processing SQL task {name}: {ex.Message}";
                    ErrorMessages.Add(message);
                }
            }

            return task;
        }
        catch (Exception ex)
        {
            var message = $"Error parsing task: {ex.Message}";
            ErrorMessages.Add(message);
            return new TaskModel { Name = "Error", TaskType = "Unknown" };
        }
    }

    /// <summary>
    /// Processes a data flow task.
    /// </summary>
    private void ProcessDataFlowTask(XElement executable, Package package, TaskModel task, string parentContainerName)
    {
        // Build full path for better error messages
        string taskFullPath = parentContainerName + "." + task.Name;

        task.DataFlowComponents = _dataFlowComponentParser.Parse(executable, package, task, taskFullPath);
    }

    /// <summary>
    /// Processes a SQL task.
    /// </summary>
    private void ProcessSqlTask(XElement executable, Package package, TaskModel task)
    {
        var objectData = executable.Element(dts + "ObjectData");
        if (objectData == null)
            return;

        // Find SQL Task data
        var sqlTask = objectData.Element(sqltask + "SqlTaskData");

        if (sqlTask == null)
            return;

        // Extract SQL statement 
        ParseSqlStatement(sqlTask, task);

        // Extract result bindings
        ParseResultBindings(sqlTask, task);

        // Extract parameter bindings  
        ParseParameterBindings(sqlTask, package, task);

        // Extract property expressions
        ParsePropertyExpressions(executable, task);
    }

    /// <summary>
    /// Parses a SQL statement from a SQL task.
    /// </summary>
    private void ParseSqlStatement(XElement sqlTask, TaskModel task)
    {
        string sqlStmtSourceType = GetAttributeValue(sqlTask, "SqlStmtSourceType", sqltask);
        string sqlStatementSource = GetAttributeValue(sqlTask, "SqlStatementSource", sqltask);

        // Parse as enum and handle different source types
        var sourceType = SqlStatementSourceTypeExtensions.Parse(sqlStmtSourceType);

        switch (sourceType)
        {
            case SqlStatementSourceType.FileConnection:
                task.SqlCommand = $"FileConnection: {sqlStatementSource}";
                break;
            case SqlStatementSourceType.Variable:
                // Handle variable reference
                var (variableNamespace, variableName) = ParseVariableReference(sqlStatementSource);
                // Use qualified name to prevent collisions (e.g., $Package::StrVar vs $Project::StrVar)
                var varNamePart = (variableNamespace == "$Package" || variableNamespace == "$Project") ? variableName : $"{variableNamespace}_{variableName}";
                task.SqlCommand = $"EXEC (@{varNamePart})";
                break;
            default: // Direct input
                task.SqlCommand = sqlStatementSource;
                break;
        }

        // Get connection
        task.ConnectionId = GetAttributeValue(sqlTask, "Connection", sqltask);
    }

    /// <summary>
    /// Parses result bindings from a SQL task.
    /// </summary>
    private void ParseResultBindings(XElement sqlTask, TaskModel task)
    {
        var resultBindings = sqlTask.Elements(sqltask + "ResultBinding");
        foreach (var resultBinding in resultBindings)
        {
            string resultName = GetAttributeValue(resultBinding, "ResultName", sqltask);
            string dtsVariableName = GetAttributeValue(resultBinding, "DtsVariableName", sqltask);

            // Parse variable reference
            var (ns, varName) = ParseVariableReference(dtsVariableName);

            // Try to parse result index if it's a number
            int.TryParse(resultName, out int resultIndex);

            var binding = new ResultBinding
            {
                ResultName = resultName,
                VariableName = varName,
                Namespace = ns,
                ResultIndex = resultIndex
            };

            task.ResultBindings.Add(binding);
        }
    }

    /// <summary>
    /// Parses parameter bindings from a SQL task.
    /// </summary>
    private void ParseParameterBindings(XElement sqlTask, Package package, TaskModel task)
    {
        var paramBindings = sqlTask.Elements(sqltask + "ParameterBinding");
        foreach (var paramBinding in paramBindings)
        {
            string paramName = GetAttributeValue(paramBinding, "ParameterName", sqltask);
            string dtsVariableName = GetAttributeValue(paramBinding, "DtsVariableName", sqltask);
            string direction = GetAttributeValue(paramBinding, "ParameterDirection", sqltask);
            string dataType = GetAttributeValue(paramBinding, "DataType", sqltask);
            string size = GetAttributeValue(paramBinding, "ParameterSize", sqltask);

            // Parse variable reference
            var (ns, varName) = ParseVariableReference(dtsVariableName);

            // Try to parse numeric values
            int.TryParse(paramName, out int paramIndex);
            // Missing or non-numeric sizes become 0, and so do names like "@p" for ParameterIndex.
            int.TryParse(size, out int paramSize);

            var binding = new ParameterBinding
            {
                ParameterName = paramName,
                VariableName = varName,
                Namespace = ns,
                Direction = direction,
                ParameterIndex = paramIndex,
                DataType = dataType,
                ParameterSize = paramSize
            };

            // Resolve variable or parameter reference
            ResolveParameterBindingReference(package, task, binding, ns, varName);

            task.ParameterBindings.Add(binding);
        }
    }

    /// <summary>
    /// Resolves the variable or parameter reference for a parameter binding.
    /// </summary>
    private void ResolveParameterBindingReference(
        Package package,
        TaskModel task,
        ParameterBinding binding,
        string variableNamespace,
        string variableName)
    {
        if (variableNamespace == "$Package")
        {
            // A parameter or variable that cannot be found leaves its reference null; no error is
            // recorded for it.
            binding.Parameter = package.Parameters.FirstOrDefault(p => p.Name == variableName);
        }
        else if (variableNamespace == "$Project")
        {
            binding.ProjectParameter = package.ProjectParameters.FirstOrDefault(p => p.Name == variableName);
        }
        else
        {
            // Variables are matched by name and namespace with exact, case-sensitive comparison.
            var variable = package.Variables.FirstOrDefault(v =>
                v.Name == variableName && v.Namespace == variableNamespace);
            // The task name is recorded once per variable; two tasks that share a name share one
            // entry.
            if (variable != null && !variable.UsedInComponents.Contains(task.Name))
            {
                variable.UsedInComponents.Add(task.Name);
            }
            binding.Variable = variable;
        }
    }

    /// <summary>
    /// Parses property expressions from an executable element.
    /// </summary>
    private void ParsePropertyExpressions(XElement executable, TaskModel task)
    {
        var propertyExpressions = executable.Elements(dts + "PropertyExpression");
        foreach (var propExpression in propertyExpressions)
        {
            string name = GetAttributeValue(propExpression, "Name", dts);
            string expression = propExpression.Value;

            if (!string.IsNullOrEmpty(expression))
            {
                // Transform empty strings into SQL empty string representation
                expression = SanitizePropertyExpression(expression, out List<Variable> referencedVariables);

                // Handle SqlStatementSource property
                if (name == "SqlStatementSource")
                {
                    task.SqlCommand = $"EXEC ({expression}); /* Generated by a Property Expression */";
                }

                // Add variables referenced in the expression to the task
                task.Variables.AddRange(referencedVariables);
            }
        }
    }

    /// <summary>
    /// Parses a variable reference (Namespace::VariableName).
    /// </summary>
    private (string Namespace, string VariableName) ParseVariableReference(string variableReference)
    {
        if (string.IsNullOrEmpty(variableReference))
            return (string.Empty, string.Empty);

        if (variableReference.Contains("::"))
        {
            // Only the first two segments are used; any text after a second "::" is dropped.
            string[] parts = variableReference.Split(new[] { "::" }, StringSplitOptions.None);
            return (parts[0], parts[1]);
        }
        else
        {
            // A reference without "::" gets an empty namespace, which
            // ResolveParameterBindingReference then matches only against variables whose namespace
            // is empty.
            return (string.Empty, variableReference);
        }
    }
}
