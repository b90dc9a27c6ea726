/*
 * Turns a parsed package task into a commented T-SQL script: a header, the task's variable
 * declarations, then code chosen by task type. For Execute SQL tasks it rewrites '?' placeholders
 * with bound variable names and wraps the query in SET statements for result bindings. For data
 * flow tasks it traces each destination back through predecessor links to a source, emits an
 * INSERT ... SELECT from that chain, then lists sources or SQL-bearing components that no chain
 * reached. Column and table details come from a DataFlowComponentSqlGenerator held in a field.
 * GenerateChildTasksSql numbers nested tasks hierarchically and wraps each one in BEGIN/END.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Miberia.Snow.SSISInventory.Models;
using Task = Miberia.Snow.SSISInventory.Models.Task;

namespace Miberia.Snow.SSISInventory.Services;

public class TaskSqlGenerator
{
    /// <summary>
    /// Created once per generator and reused for table-name extraction, basic INSERT statements and
    /// per-component SQL in every data flow this instance renders.
    /// </summary>
    private readonly DataFlowComponentSqlGenerator _dataFlowComponentSqlGenerator;

    public TaskSqlGenerator()
    {
        _dataFlowComponentSqlGenerator = new DataFlowComponentSqlGenerator();
    }

    /// <summary>
    /// Builds the script for one task. The header is written first, and disabled tasks stop there,
    /// so their variables and body never reach the output.
    /// </summary>
    public string GenerateSql(Task task, string sequencePrefix = "")
    {
        if (task == null) throw new ArgumentNullException(nameof(task));

        var sb = new StringBuilder();
        AppendTaskHeader(sb, task, sequencePrefix);

        if (task.Disabled)
        {
            AppendDisabledTaskMessage(sb);
            return sb.ToString();
        }

        // The blank line separates the header from the variable declarations, which come before
        // any task body so that the later SET statements can refer to them.
        sb.AppendLine();
        sb.Append(GenerateVariableDeclarations(task));
        GenerateTaskSpecificSql(sb, task);

        return sb.ToString();
    }

    private void AppendTaskHeader(StringBuilder sb, Task task, string sequenceNumber)
    {
        sb.AppendLine($"-- {sequenceNumber}: {task.Name} ({task.TaskType})")
          .AppendLine($"-- Task: {task.Name} ({task.TaskType})")
          .AppendLine($"-- Execution Order: {task.ExecutionOrder}");

        if (!string.IsNullOrEmpty(task.Description))
            sb.AppendLine($"-- Description: {task.Description}");
    }

    private void AppendDisabledTaskMessage(StringBuilder sb)
    {
        sb.AppendLine("-- Task is disabled - SQL code generation skipped")
          .AppendLine();
    }

    private void GenerateTaskSpecificSql(StringBuilder sb, Task task)
    {
        // Task types other than these two cases get only a header and variable declarations. An
        // Execute SQL task without SQL code falls through to no case.
        switch (task.TaskType)
        {
            case "Microsoft.ExecuteSQLTask" when task.ContainsSQLCode:
                GenerateSqlTaskCode(sb, task);
                break;
            case "Microsoft.Pipeline":
                GenerateDataFlowTaskCode(sb, task);
                break;
        }
    }

    /// <summary>
    /// Produces one line per variable in list order. An empty variable list yields an empty string,
    /// so nothing is added between the header and the body.
    /// </summary>
    private string GenerateVariableDeclarations(Task task)
    {
        var sb = new StringBuilder();
        foreach (var variable in task.Variables)
        {
            sb.AppendLine(variable.GetDeclaration());
        }

        return sb.ToString();
    }

    /// <summary>
    /// The binding summaries are written as comment lines before the statement. The executable part
    /// is the placeholder-substituted SQL, possibly wrapped in SET statements.
    /// </summary>
    private void GenerateSqlTaskCode(StringBuilder sb, Task task)
    {
        AppendParameterBindings(sb, task);
        AppendResultBindings(sb, task);

        var processedSqlCommand = ProcessSqlWithParameterBindings(task);

        GenerateResultBindingStatements(sb, task, processedSqlCommand);

        sb.AppendLine();
    }

    private void AppendParameterBindings(StringBuilder sb, Task task)
    {
        // Bindings are listed in ParameterIndex order, the same order
        // ProcessSqlWithParameterBindings uses to fill placeholders, so each listed line matches
        // the placeholder it replaces.
        if (!task.ParameterBindings.Any()) return;

        sb.AppendLine("-- Parameter Bindings:");
        foreach (var binding in task.ParameterBindings.OrderBy(p => p.ParameterIndex))
        {
            sb.AppendLine($"--   {binding.ParameterName} ({binding.Direction}) -> {binding.VariableName}");
        }
        sb.AppendLine();
    }

    private void AppendResultBindings(StringBuilder sb, Task task)
    {
        if (!task.ResultBindings.Any()) return;

        sb.AppendLine("-- Result Bindings:");
        foreach (var binding in task.ResultBindings)
        {
            sb.AppendLine($"--   {binding.ResultName} -> {binding.VariableName}");
        }
        sb.AppendLine();
    }

    /// <summary>
    /// The number of result bindings selects the output shape: none emits the SQL as is, one makes
    /// it a scalar SET, and more than one gives a SET per binding over a derived table.
    /// </summary>
    private void GenerateResultBindingStatements(StringBuilder sb, Task task, string processedSqlCommand)
    {
        if (!task.ResultBindings.Any())
        {
            sb.AppendLine(processedSqlCommand);
            return;
        }

        if (task.ResultBindings.Count == 1)
        {
            GenerateSingleResultBinding(sb, task, processedSqlCommand);
            return;
        }

        GenerateMultipleResultBindings(sb, task, processedSqlCommand);
    }

    private void GenerateSingleResultBinding(StringBuilder sb, Task task, string processedSqlCommand)
    {
        var variableName = task.ResultBindings[0].GetVariableName();
        // The whole command becomes a scalar subquery. For example, with the SQL "SELECT COUNT(*)
        // FROM T" and a variable name Cnt, the line is "SET @Cnt = (SELECT COUNT(*) FROM T)".
        sb.AppendLine($"SET @{variableName} = ({processedSqlCommand})");
    }

    private void GenerateMultipleResultBindings(StringBuilder sb, Task task, string processedSqlCommand)
    {
        sb.AppendLine("-- Original SQL:");
        // Each newline in the SQL is followed by "-- ", so every line of a multi-line command
        // stays commented out and only the SET lines below can run.
        sb.AppendLine($"-- {processedSqlCommand.Replace(Environment.NewLine, Environment.NewLine + "-- ")}");
        sb.AppendLine();
        sb.AppendLine("-- Multiple result bindings defined:");
        foreach (var binding in task.ResultBindings)
        {
            // Each binding re-runs the full query as a derived table named ResultSet and selects
            // its own ResultName column from it.
            sb.AppendLine($"SET @{binding.GetVariableName()} = (SELECT {binding.ResultName} FROM ({processedSqlCommand}) AS ResultSet)");
        }
    }

    /// <summary>
    /// Placeholders are filled from left to right. Each binding, in ParameterIndex order, replaces
    /// the first '?' that is still left. With "WHERE a = ? AND b = ?" and bindings at index 0 bound
    /// to X and index 1 bound to Y, the result is "WHERE a = X AND b = Y". When there are more
    /// bindings than '?' marks, the extra bindings change nothing.
    /// </summary>
    private string ProcessSqlWithParameterBindings(Task task)
    {
        var sqlCommand = task.SqlCommand;

        if (!task.ParameterBindings.Any())
            return sqlCommand;

        var orderedBindings = task.ParameterBindings.OrderBy(p => p.ParameterIndex);
        foreach (var binding in orderedBindings)
        {
            var placeholderPos = sqlCommand.IndexOf('?');
            if (placeholderPos != -1)
            {
                // The string is rebuilt around the single '?' character, so the next IndexOf call
                // finds the following placeholder.
                sqlCommand = sqlCommand.Substring(0, placeholderPos)
                           + binding.GetVariableName()
                           + sqlCommand.Substring(placeholderPos + 1);
            }
        }

        return sqlCommand;
    }

    /// <summary>
    /// Wraps the data flow output in BEGIN/END DATA FLOW comment markers named after the task.
    /// </summary>
    private void GenerateDataFlowTaskCode(StringBuilder sb, Task task)
    {
        sb.AppendLine($"-- BEGIN DATA FLOW: {task.Name}")
          .AppendLine();

        var dataFlowSql = GenerateDataFlowSQL(task);
        sb.Append(dataFlowSql);

        sb.AppendLine($"-- END DATA FLOW: {task.Name}")
          .AppendLine();
    }

    /// <summary>
    /// Children are rendered in ExecutionOrder, and ties keep their list order because OrderBy is
    /// stable. With prefix "2", the children are numbered "2.1", "2.2" and so on. With an empty
    /// prefix they are numbered "1", "2". Each child is wrapped in its own BEGIN ... END; block.
    /// </summary>
    public string GenerateChildTasksSql(List<Task> childTasks, string sequencePrefix)
    {
        var sb = new StringBuilder();
        var sequenceNumber = 1;

        foreach (var childTask in childTasks.OrderBy(t => t.ExecutionOrder))
        {
            var childSequence = string.IsNullOrEmpty(sequencePrefix) ? $"{sequenceNumber}" : $"{sequencePrefix}.{sequenceNumber}";
            sb.AppendLine("BEGIN");
            sb.Append(GenerateSql(childTask, childSequence));
            sb.AppendLine("END;");
            sequenceNumber++;
        }

        return sb.ToString();
    }

    /// <summary>
    /// Destinations come first. The standalone pass then recomputes the same chains, so any
    /// component already used by a destination chain is left out of the trailing list.
    /// </summary>
    private string GenerateDataFlowSQL(Task task)
    {
        var sb = new StringBuilder();

        GenerateDestinationComponentSql(sb, task);
        GenerateStandaloneComponentSql(sb, task);

        return sb.ToString();
    }

    /// <summary>
    /// Each destination gets its own INSERT. A chain with at least one predecessor gives a mapped
    /// INSERT ... SELECT; with no predecessor the output is a skeleton INSERT with placeholder
    /// comments.
    /// </summary>
    private HashSet<string> GenerateDestinationComponentSql(StringBuilder sb, Task task)
    {
        var destinations = task.DataFlowComponents.Where(c => c.IsDestination());
        var processedComponents = new HashSet<string>();

        foreach (var destination in destinations)
        {
            sb.AppendLine($"-- Destination: {destination.Name}");

            // Try to extract table name from destination properties
            var tableName = _dataFlowComponentSqlGenerator.ExtractTableName(destination);

            // Find the chain of components that lead to this destination
            var componentChain = FindComponentChain(task, destination);
            
            if (componentChain.Any()) 
            {
                // Mark all components in the chain as processed
                foreach (var component in componentChain)
                {
                    // Collects the RefIDs of every component that feeds a destination, together
                    // with the destination itself.
                    processedComponents.Add(component.RefID);
                }

                // If we have a chain, use it to build a more specific INSERT ... SELECT
                GenerateInsertWithMappedColumns(sb, destination, tableName, componentChain);
            }
            else
            {
                // Fallback to generic insert if no chain found
                GenerateBasicInsert(sb, destination, tableName);
            }

            sb.AppendLine();
            processedComponents.Add(destination.RefID);
        }

        return processedComponents;
    }

    /// <summary>
    /// Works in two passes. The first pass rebuilds every destination chain to learn which RefIDs
    /// are covered. The second pass picks uncovered components that are sources or carry SQL code.
    /// </summary>
    private void GenerateStandaloneComponentSql(StringBuilder sb, Task task)
    {
        var processedComponents = new HashSet<string>();

        // First pass - mark components that are part of destination chains
        var destinations = task.DataFlowComponents.Where(c => c.IsDestination());

        foreach (var destination in destinations)
        {
            var componentChain = FindComponentChain(task, destination);
            foreach (var component in componentChain)
            {
                processedComponents.Add(component.RefID);
            }
            processedComponents.Add(destination.RefID);
        }

        // Second pass - handle additional source/transformation components
        var additionalComponents = task.DataFlowComponents
            .Where(c => !processedComponents.Contains(c.RefID) && (c.IsSource() || c.ContainsSQLCode))
            .OrderBy(c => c.ExecutionOrder);

        // The query is deferred, but processedComponents is fully built before it is enumerated.
        // Any component that several destinations share is excluded once, and output follows
        // ExecutionOrder.
        if (additionalComponents.Any())
        {
            sb.AppendLine("-- Additional source/transformation components (not directly connected to destinations):");
            foreach (var component in additionalComponents)
            {
                sb.AppendLine(_dataFlowComponentSqlGenerator.GenerateSql(component));
            }
        }
    }

    /// <summary>
    /// The comment header, the INSERT INTO column list and the SELECT with its FROM clause are
    /// written in that order and together make one statement.
    /// </summary>
    private void GenerateInsertWithMappedColumns(StringBuilder sb, DataFlowComponent destination,
        string tableName, List<DataFlowComponent> componentChain)
    {
        AppendDestinationHeader(sb, destination, componentChain);
        AppendInsertIntoStatement(sb, destination, tableName);
        AppendSelectStatement(sb, destination, componentChain);
    }

    private void AppendDestinationHeader(StringBuilder sb, DataFlowComponent destination,
        List<DataFlowComponent> componentChain)
    {
        sb.AppendLine($"/* Destination: {destination.Name}");
        sb.AppendLine($" * Component Type: {destination.ComponentType}");

        if (!string.IsNullOrEmpty(destination.ConnectionId))
            sb.AppendLine($" * Connection: {destination.ConnectionId}");

        // The first source in the chain is used. FindComponentChain stops as soon as it reaches a
        // source, so a chain holds at most one source.
        var sourceChainComponent = componentChain.FirstOrDefault(c => c.IsSource());
        if (sourceChainComponent != null)
        {
            sb.AppendLine($" * Source: {sourceChainComponent.Name}");
            sb.AppendLine($" * Source Type: {sourceChainComponent.ComponentType}");
        }

        AppendTransformationInfo(sb, componentChain);
        sb.AppendLine(" */");
    }

    private void AppendTransformationInfo(StringBuilder sb, List<DataFlowComponent> componentChain)
    {
        // Every chain member that is not a source counts as a transformation, including a first
        // member that is not a recognised source.
        var transformations = componentChain.Where(c => !c.IsSource());
        if (!transformations.Any()) return;

        sb.AppendLine(" * Transformations:");
        foreach (var transform in transformations)
        {
            sb.AppendLine($" *   - {transform.Name} ({transform.ComponentType})");
        }
    }

    /// <summary>
    /// An empty column list still yields valid parentheses, because the placeholder comment is
    /// written between them.
    /// </summary>
    private void AppendInsertIntoStatement(StringBuilder sb, DataFlowComponent destination, string tableName)
    {
        sb.Append($"INSERT INTO {tableName} (");

        var destColumns = GetDestinationColumns(destination);
        if (destColumns.Any())
            sb.Append(string.Join(",\n", destColumns));
        else
            sb.Append("/* No columns specified */");

        sb.AppendLine(")");
    }

    /// <summary>
    /// Destination column names come from ExternalInputColumns, looked up by each input column's
    /// ExternalMetadataColumnId. Details with no id, no entry or a null value are skipped, so the
    /// list can be shorter than InputColumnDetails.
    /// </summary>
    private List<string> GetDestinationColumns(DataFlowComponent destination)
    {
        var columns = new List<string>();

        // InputColumns acts as the gate, while the loop reads InputColumnDetails.
        if (destination.InputColumns != null && destination.InputColumns.Any())
        {
            foreach (var columnDetail in destination.InputColumnDetails)
            {
                if (columnDetail.ExternalMetadataColumnId != null &&
                    destination.ExternalInputColumns.TryGetValue(columnDetail.ExternalMetadataColumnId, out var externalColumnId) &&
                    externalColumnId != null)
                {
                    columns.Add(externalColumnId);
                }
            }
        }

        return columns;
    }

    /// <summary>
    /// Column lists are used in order of preference: lineage-mapped columns, then the source's
    /// output column list, then "*".
    /// </summary>
    private void AppendSelectStatement(StringBuilder sb, DataFlowComponent destination,
        List<DataFlowComponent> componentChain)
    {
        var sourceComponent = componentChain.FirstOrDefault(c => c.IsSource());

        sb.Append("SELECT ");

        // When no source is in the chain, a commented placeholder SELECT/FROM is written and the
        // statement is closed.
        if (sourceComponent == null)
        {
            sb.AppendLine("/* Columns not specified - mapping information missing */");
            sb.AppendLine("FROM /* Source not identified */");
            sb.AppendLine(";");
            return;
        }

        var mappedSourceColumns = GetMappedSourceColumns(destination, componentChain);

        if (mappedSourceColumns.Any())
            sb.Append(string.Join(",\n", mappedSourceColumns));
        else if (sourceComponent.OutputColumns.Any())
            sb.Append(string.Join(",\n", sourceComponent.OutputColumns));
        else
            sb.Append("*");

        sb.AppendLine();
        // The FROM clause, plus comments describing the transformations, is built from the same
        // chain that supplied the columns.
        var sourceClause = GenerateSelectFromComponentChain(componentChain);
        sb.AppendLine(sourceClause);
        sb.AppendLine(";");
    }

    /// <summary>
    /// Used when a destination has no traced predecessor. The INSERT part comes from the shared
    /// component generator, with trailing whitespace trimmed, and the SELECT/FROM lines are
    /// placeholders.
    /// </summary>
    private void GenerateBasicInsert(StringBuilder sb, DataFlowComponent destination, string tableName)
    {
        AppendBasicInsertHeader(sb, destination);

        var insertStatement = _dataFlowComponentSqlGenerator.GenerateInsertStatement(destination, tableName);
        sb.AppendLine(insertStatement.TrimEnd());

        sb.AppendLine("SELECT /* column list will be mapped from source */");
        sb.AppendLine("FROM /* source table or derived data */");
        sb.AppendLine(";");
    }

    private void AppendBasicInsertHeader(StringBuilder sb, DataFlowComponent destination)
    {
        sb.AppendLine($"/* Destination: {destination.Name}");
        sb.AppendLine($" * Component Type: {destination.ComponentType}");

        if (!string.IsNullOrEmpty(destination.ConnectionId))
            sb.AppendLine($" * Connection: {destination.ConnectionId}");

        sb.AppendLine(" * Warning: No source component chain found for this destination");
        sb.AppendLine(" */");
    }

    /// <summary>
    /// Resolves each mapping column through GetColumnNameOrExpression. If the destination has no
    /// input column details, the source's output column details are used instead.
    /// </summary>
    private List<string> GetMappedSourceColumns(DataFlowComponent destination, List<DataFlowComponent> componentChain)
    {
        var mappedSourceColumns = new List<string>();
        var sourceComponent = componentChain.FirstOrDefault(c => c.IsSource());

        if (sourceComponent == null || destination == null)
            return mappedSourceColumns;

        var mappingSource = destination.InputColumnDetails;

        // If no direct input mapping, try to use the output columns from the source
        if (!mappingSource.Any())
            mappingSource = sourceComponent.OutputColumnDetails;

        // The count comparison after this loop makes the result all-or-nothing. With three mapping
        // columns of which only two resolve, the whole list is replaced by the source's
        // OutputColumns. An empty mapping with zero matches keeps the empty list.
        foreach (var destColumn in mappingSource)
        {
            var sourceColumn = GetColumnNameOrExpression(destColumn);
            if (!string.IsNullOrEmpty(sourceColumn))
                mappedSourceColumns.Add(sourceColumn);
        }

        // If we couldn't match any columns based on LineageID, fall back to using the output columns
        if (mappedSourceColumns.Count != mappingSource.Count)
            mappedSourceColumns = sourceComponent.OutputColumns;

        return mappedSourceColumns;
    }

    /// <summary>
    /// Finds the output column on the column's input component whose RefId equals the column's
    /// LineageId. It returns an empty string when there is no match or no input component.
    /// </summary>
    private string GetColumnNameOrExpression(DataFlowColumnDetail destColumn)
    {
        var sourceColumn = destColumn.InputComponent?.OutputColumnDetails?
            .FirstOrDefault(c => c.RefId == destColumn.LineageId);

        if (sourceColumn == null)
            return string.Empty;

        var columnName = sourceColumn.Name;
        var transformationExpression = sourceColumn.TransformationExpression;

        // Only a non-source component with a non-empty TransformationExpression swaps the column
        // name for that expression, tagged with a comment naming the component type.
        var componentType = destColumn.InputComponent.IsSource() ? "source" : "transformation";
        if (componentType == "transformation" && !string.IsNullOrEmpty(transformationExpression))
        {
            columnName = $"{transformationExpression} /* Transformation of type: {destColumn.InputComponent.ComponentType} */";
        }

        return columnName;
    }

    /// <summary>
    /// The chain's first element is treated as the source position. The remaining elements are
    /// described as transformations.
    /// </summary>
    private string GenerateSelectFromComponentChain(List<DataFlowComponent> componentChain)
    {
        if (!componentChain.Any())
        {
            return "FROM /* Unknown source */";
        }

        var sb = new StringBuilder();

        // Start with source component
        var sourceComponent = componentChain.First();
        // A first element that is not a recognised source still produces a FROM line, holding only
        // a placeholder comment.
        AppendSourceComponentInfo(sb, sourceComponent);

        // Add information about intermediate transformations
        AppendTransformationComponentInfo(sb, componentChain);

        return sb.ToString();
    }

    private void AppendSourceComponentInfo(StringBuilder sb, DataFlowComponent sourceComponent)
    {
        if (!sourceComponent.IsSource())
        {
            sb.AppendLine($"/* Warning: First component {sourceComponent.Name} is not a recognized source");
            sb.AppendLine($" * Component Type: {sourceComponent.ComponentType}");
            sb.AppendLine(" */");
            sb.AppendLine($"FROM /* {sourceComponent.Name} - Not a recognized source */");
            return;
        }

        sb.AppendLine($"/* Source Component: {sourceComponent.Name}");
        sb.AppendLine($" * Component Type: {sourceComponent.ComponentType}");

        if (!string.IsNullOrEmpty(sourceComponent.ConnectionId))
            sb.AppendLine($" * Connection: {sourceComponent.ConnectionId}");

        if (!string.IsNullOrEmpty(sourceComponent.AccessMode))
            sb.AppendLine($" * Access Mode: {sourceComponent.AccessMode}");

        sb.AppendLine(" */");

        // A non-blank SqlCommand takes priority and becomes a derived table. Otherwise the FROM
        // clause names the component's table, or a placeholder comment if no table name is found.
        if (!string.IsNullOrWhiteSpace(sourceComponent.SqlCommand))
        {
            AppendSourceQueryFrom(sb, sourceComponent);
        }
        else
        {
            AppendSourceTableFrom(sb, sourceComponent);
        }
    }

    private void AppendSourceQueryFrom(StringBuilder sb, DataFlowComponent sourceComponent)
    {
        sb.AppendLine("FROM (");
        sb.AppendLine($"/* Source Query from: {sourceComponent.Name} */");
        sb.AppendLine(sourceComponent.SqlCommand);
        // The alias is derived from the component name with spaces and hyphens turned into
        // underscores. For example, "Order Source-1" becomes "Order_Source_1".
        sb.AppendLine($") AS {sourceComponent.Name.Replace(" ", "_").Replace("-", "_")}");
    }

    private void AppendSourceTableFrom(StringBuilder sb, DataFlowComponent sourceComponent)
    {
        var tableName = _dataFlowComponentSqlGenerator.ExtractTableName(sourceComponent);
        if (!string.IsNullOrEmpty(tableName))
        {
            sb.AppendLine($"FROM {tableName}");
        }
        else
        {
            sb.AppendLine($"FROM /* Source: {sourceComponent.Name} */");
        }
    }

    /// <summary>
    /// Each component after index 0 gets a descriptive block. Its SqlCommand, when present, is
    /// included only as a comment, so it does not change the SELECT.
    /// </summary>
    private void AppendTransformationComponentInfo(StringBuilder sb, List<DataFlowComponent> componentChain)
    {
        // Skip the source component (first in chain)
        for (int i = 1; i < componentChain.Count; i++)
        {
            var transform = componentChain[i];

            sb.AppendLine($"/* Transform Component: {transform.Name}");
            sb.AppendLine($" * Component Type: {transform.ComponentType}");

            if (!string.IsNullOrEmpty(transform.ConnectionId))
                sb.AppendLine($" * Connection: {transform.ConnectionId}");

            sb.AppendLine(" */");

            if (!string.IsNullOrWhiteSpace(transform.SqlCommand))
            {
                sb.AppendLine("/* Transformation SQL:");
                sb.AppendLine(transform.SqlCommand);
                sb.AppendLine("*/");
            }
        }
    }

    /// <summary>
    /// Walks backwards from the destination one predecessor at a time and inserts each one at the
    /// front. The result therefore runs from source to just before the destination and never
    /// includes the destination itself.
    /// </summary>
    private List<DataFlowComponent> FindComponentChain(Task task, DataFlowComponent destination)
    {
        var chain = new List<DataFlowComponent>();
        // Remembers every RefID already visited. Without it, two components that point at each
        // other would loop forever.
        var processedPaths = new HashSet<string>();
        var currentComponent = destination;

        // Start with destination
        processedPaths.Add(destination.RefID);

        // Trace back through the component chain
        while (true)
        {
            var predecessor = FindImmediatePredecessor(task, currentComponent);
            // The walk ends at the first dead end, the first revisited component or the first
            // source, whichever comes first.
            if (predecessor == null || processedPaths.Contains(predecessor.RefID))
                break;

            processedPaths.Add(predecessor.RefID);
            chain.Insert(0, predecessor); // Insert at the beginning to maintain source-to-destination order

            // If we found a source component, we can stop
            if (predecessor.IsSource())
                break;

            currentComponent = predecessor;
        }

        return chain;
    }

    /// <summary>
    /// An explicit PrecedenceInputComponent, matched against RefID or Name, takes priority. When it
    /// is missing or unresolved, the first component whose PrecedenceOutputComponent names this
    /// one, by RefID or Name, is used. When several components match, list order decides.
    /// </summary>
    private DataFlowComponent? FindImmediatePredecessor(Task task, DataFlowComponent component)
    {
        // Look for a path explicitly marked as input to this component
        if (!string.IsNullOrEmpty(component.PrecedenceInputComponent))
        {
            var input = task.DataFlowComponents.FirstOrDefault(c =>
                c.RefID == component.PrecedenceInputComponent ||
                c.Name == component.PrecedenceInputComponent);

            if (input != null)
                return input;
        }

        // If we couldn't find a direct predecessor, look for any component that outputs to this one
        return task.DataFlowComponents.FirstOrDefault(c =>
            c.PrecedenceOutputComponent == component.RefID ||
            c.PrecedenceOutputComponent == component.Name);
    }
}
