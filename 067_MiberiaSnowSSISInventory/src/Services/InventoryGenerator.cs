/*
 * Builds a set of CSV inventory files from parsed package, connection and project data. The
 * constructor keeps the three lists, and GenerateAllInventories runs each Generate method in turn.
 * Each Generate method flattens one part of the model (connections, constraints, data flow
 * components, event handlers, parameters, variables and so on) into a list of flat item objects.
 * It then hands that list to WriteToCSV, which turns every public property into a quoted column.
 * The generators share no state beyond the read-only lists, so each output file depends only on
 * the input data and not on the order of the other calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Miberia.Snow.SSISInventory.Models;
using Miberia.Snow.SSISInventory.Models.Enums;
using Task = Miberia.Snow.SSISInventory.Models.Task;

namespace Miberia.Snow.SSISInventory.Services
{
    /// <summary>
    /// Generates inventory files from package and project data.
    /// </summary>
    public class InventoryGenerator
    {
        /// <summary>
        /// Packages to report on; every per-package inventory loops over this list, and the summary
        /// counts against it.
        /// </summary>
        private readonly List<Package> _packages;
        /// <summary>
        /// Project-level connection managers; they are added after the package connections in the
        /// connections file and counted separately in the summary.
        /// </summary>
        private readonly List<ConnectionManager> _connections;
        /// <summary>
        /// Projects that own packages; may be empty, in which case every package is reported as
        /// "Orphan" and the project files hold only headers.
        /// </summary>
        private readonly List<Project> _projects;

        /// <summary>
        /// Initializes a new instance of the InventoryGenerator class.
        /// </summary>
        /// <param name="packages">The collection of packages.</param>
        /// <param name="connections">The collection of connection managers.</param>
        /// <param name="projects">The collection of projects (optional).</param>
        public InventoryGenerator(List<Package> packages, List<ConnectionManager> connections, List<Project>? projects = null)
        {
            // The lists are stored by reference, so changes the caller makes to them before
            // generating will show up in the output.
            _packages = packages;
            _connections = connections;
            // A missing project list becomes an empty one, so the project loops and lookups below
            // never need a null check.
            _projects = projects ?? new List<Project>();
        }

        /// <summary>
        /// Generates all inventory files.
        /// </summary>
        /// <param name="outputPath">The directory to output inventory files to.</param>
        public void GenerateAllInventories(string outputPath)
        {
            // Each inventory type will be generated separately
            GenerateConnectionsInventory(outputPath);
            // Each call builds its item list from scratch and writes its own file; an exception in
            // one call stops the files after it from being written.
            GenerateControlFlowDependenciesInventory(outputPath);
            GenerateDataFlowComponentsInventory(outputPath);
            GenerateEventHandlersInventory(outputPath);
            GeneratePackageInventory(outputPath);
            GeneratePackageParametersInventory(outputPath);
            GeneratePackageRelationsInventory(outputPath);
            GenerateProjectInventory(outputPath);
            GenerateProjectParametersInventory(outputPath);
            GenerateSummaryInventory(outputPath);
            GenerateTaskInventory(outputPath);
            GenerateTransformationDetailsInventory(outputPath);
            GenerateVariablesInventory(outputPath);
        }

        /// <summary>
        /// Generates the connections inventory.
        /// </summary>
        private void GenerateConnectionsInventory(string outputPath)
        {
            // Package connections come first, then project connections, so rows appear in that
            // order in the file.
            var connectionItems = new List<ConnectionInventoryItem>();

            // PackageName here is filled from the package's FilePath, unlike most other
            // inventories, which use package.Name.
            foreach (var package in _packages)
            {
                foreach (var connection in package.Connections)
                {
                    // One row per connection per package, so a connection repeated in two packages
                    // yields two rows.
                    connectionItems.Add(new ConnectionInventoryItem
                    {
                        PackageName = package.FilePath,
                        ConnectionId = connection.ConnectionId,
                        RefID = connection.RefID,
                        ConnectionName = connection.Name,
                        ConnectionType = connection.ConnectionType,
                        ConnectionString = connection.ConnectionString,
                        IsSource = connection.IsSource,
                        IsDestination = connection.IsDestination,
                        Summary = connection.Summary
                    });
                }
            }

            // Include project-level connections
            foreach (var connection in _connections)
            {
                // Project connections fill only the listed properties; RefID, IsSource and
                // IsDestination keep the item type's default values. Their summary is built here,
                // e.g. type "OLEDB" and string "Server=x" give "OLEDB connection to Server=x".
                connectionItems.Add(new ConnectionInventoryItem
                {
                    PackageName = connection.FilePath,
                    ConnectionId = connection.ConnectionId,
                    ConnectionName = connection.Name,
                    ConnectionType = connection.ConnectionType,
                    ConnectionString = connection.ConnectionString,
                    Summary = $"{connection.ConnectionType} connection to {connection.ConnectionString}"
                });
            }

            // Even with no rows, WriteToCSV still writes the header line, so the file always
            // exists after a successful run.
            WriteToCSV(connectionItems, Path.Combine(outputPath, "ConnectionsInventory.csv"));
        }

        /// <summary>
        /// Generates the control flow dependencies inventory.
        /// </summary>
        private void GenerateControlFlowDependenciesInventory(string outputPath)
        {
            // One row per precedence constraint, enriched with the execution order of the two
            // tasks it links.
            var dependencyItems = new List<ControlFlowDependencyInventoryItem>();

            foreach (var package in _packages)
            {
                // Constraints identify tasks by RefID, so the lookups below match on Task.RefID
                // rather than on task names.
                foreach (var constraint in package.PrecedenceConstraints)
                {
                    // Find the source and destination tasks to get their execution orders
                    var sourceTask = package.Tasks.FirstOrDefault(t => t.RefID == constraint.SourceTask);
                    // FirstOrDefault returns null when no task has that RefID; the ?? 0 below then
                    // reports execution order 0 for that end of the link.
                    var destTask = package.Tasks.FirstOrDefault(t => t.RefID == constraint.DestinationTask);

                    // The source and destination name columns hold the constraint's raw SourceTask
                    // and DestinationTask values, the same values used in the RefID lookups above.
                    dependencyItems.Add(new ControlFlowDependencyInventoryItem
                    {
                        PackageName = package.Name,
                        RefID = constraint.RefID,
                        ParentContainer = constraint.ParentContainer,
                        SourceTaskName = constraint.SourceTask,
                        DestinationTaskName = constraint.DestinationTask,
                        SequenceNumber = constraint.SequenceNumber,
                        SourceExecutionOrder = sourceTask?.ExecutionOrder ?? 0,
                        DestinationExecutionOrder = destTask?.ExecutionOrder ?? 0
                    });
                }
            }

            WriteToCSV(dependencyItems, Path.Combine(outputPath, "ControlFlowDependenciesInventory.csv"));
        }

        /// <summary>
        /// Generates the data flow components inventory.
        /// </summary>
        private void GenerateDataFlowComponentsInventory(string outputPath)
        {
            // Rows are only taken from tasks whose type is exactly "Microsoft.Pipeline";
            // components attached to any other task type are skipped.
            var componentItems = new List<DataFlowComponentInventoryItem>();

            foreach (var package in _packages)
            {
                // The comparison is case-sensitive and exact, so a type such as
                // "Microsoft.Pipeline.2" would not match.
                var dataFlowTasks = package.Tasks.Where(t => t.TaskType == "Microsoft.Pipeline");

                foreach (var task in dataFlowTasks)
                {
                    foreach (var component in task.DataFlowComponents)
                    {
                        // One row per component, carrying both the data flow task's name and the
                        // component's own DataFlowId and RefID.
                        componentItems.Add(new DataFlowComponentInventoryItem
                        {
                            PackageName = package.Name,
                            DataFlowName = task.Name,
                            DataFlowId = component.DataFlowId,
                            RefID = component.RefID,
                            ComponentName = component.Name,
                            ComponentType = component.ComponentType,
                            ConnectionId = component.ConnectionId,
                            ParentContainerName = component.ParentContainerName,
                            PrecedenceInputComponent = component.PrecedenceInputComponent,
                            PrecedenceOutputComponent = component.PrecedenceOutputComponent,
                            ContainsSQL = component.ContainsSQLCode,
                            SqlCommand = component.SqlCommand,
                            Description = component.Description,
                            ExecutionOrder = component.ExecutionOrder
                        });
                    }
                }
            }

            // The same components are written again with column details by
            // GenerateTransformationDetailsInventory.
            WriteToCSV(componentItems, Path.Combine(outputPath, "DataFlowComponentsInventory.csv"));
        }

        /// <summary>
        /// Generates the event handlers inventory.
        /// </summary>
        private void GenerateEventHandlersInventory(string outputPath)
        {
            // One row per event handler per package, copied field by field with the package name
            // added.
            var eventHandlerItems = new List<EventHandlerInventoryItem>();

            foreach (var package in _packages)
            {
                foreach (var eventHandler in package.EventHandlers)
                {
                    eventHandlerItems.Add(new EventHandlerInventoryItem
                    {
                        PackageName = package.Name,
                        DTSID = eventHandler.DTSID,
                        TaskName = eventHandler.TaskName,
                        EventHandlerType = eventHandler.EventHandlerType,
                        ExecutableName = eventHandler.ExecutableName,
                        ExecutableType = eventHandler.ExecutableType,
                        ParentContainer = eventHandler.ParentContainer,
                        Description = eventHandler.Description
                    });
                }
            }

            // Written as EventHandlersInventory.csv in the output directory.
            WriteToCSV(eventHandlerItems, Path.Combine(outputPath, "EventHandlersInventory.csv"));
        }

        /// <summary>
        /// Generates the package inventory.
        /// </summary>
        private void GeneratePackageInventory(string outputPath)
        {
            // One row per package with counts, an execution flow string and the owning project.
            var packageItems = new List<PackageInventoryItem>();

            foreach (var package in _packages)
            {
                // Create execution flow view
                var orderedConstraints = package.PrecedenceConstraints.OrderBy(pc => pc.SequenceNumber);
                // Constraints are sorted by SequenceNumber and joined with arrows; for example,
                // sequence 2 "B to C" and sequence 1 "A to B" give "A to B -> B to C". OrderBy is
                // stable, so equal sequence numbers keep their original order. A package with no
                // constraints gets an empty string.
                string executionFlow = string.Join(" -> ", orderedConstraints.Select(pc => $"{pc.SourceTask} to {pc.DestinationTask}"));
                
                // Count data flows
                int dataFlowCount = package.Tasks.Count(t => t.TaskType == "Microsoft.Pipeline");
                
                // Find project this package belongs to (if any)
                string projectName = _projects.FirstOrDefault(p => p.Packages.Contains(package))?.Name ?? "Orphan";

                // The first project whose Packages list contains this package object wins. The
                // match depends on Package equality and therefore on identity unless Package
                // overrides Equals. A package found in no project is labelled "Orphan".
                packageItems.Add(new PackageInventoryItem
                {
                    ProjectName = projectName,
                    PackageName = package.Name,
                    PackageId = package.PackageId,
                    RefID = package.RefID,
                    FilePath = package.FilePath,
                    Description = package.Description,
                    NumberOfTasks = package.Tasks.Count,
                    NumberOfConnections = package.Connections.Count,
                    NumberOfVariables = package.Variables.Count,
                    NumberOfDataFlowTasks = dataFlowCount,
                    ExecutionFlow = executionFlow,
                    Summary = $"Package with {package.Tasks.Count} tasks, {dataFlowCount} data flows, {package.Connections.Count} connections, and {package.Variables.Count} variables"
                });
            }

            // Counts here use the same exact "Microsoft.Pipeline" test as the data flow
            // inventories, so the numbers line up across files.
            WriteToCSV(packageItems, Path.Combine(outputPath, "PackageInventory.csv"));
        }

        /// <summary>
        /// Generates the package parameters inventory.
        /// </summary>
        private void GeneratePackageParametersInventory(string outputPath)
        {
            // One row per declared package parameter.
            var parameterItems = new List<PackageParameterInventoryItem>();

            foreach (var package in _packages)
            {
                foreach (var parameter in package.Parameters)
                {
                    // Sensitive parameters never have their default value written; "[SENSITIVE]"
                    // replaces it. The summary then reads, for a sensitive String parameter,
                    // "String parameter (sensitive)".
                    parameterItems.Add(new PackageParameterInventoryItem
                    {
                        PackageName = package.Name,
                        ParameterName = parameter.Name,
                        DataType = parameter.DataType.ToString(),
                        DefaultValue = parameter.Sensitive ? "[SENSITIVE]" : parameter.DefaultValue,
                        Sensitive = parameter.Sensitive,
                        Summary = $"{parameter.DataType} parameter {(parameter.Sensitive ? "(sensitive)" : string.Empty)}"
                    });
                }
            }

            // Written as PackageParametersInventory.csv; packages without parameters contribute no
            // rows.
            WriteToCSV(parameterItems, Path.Combine(outputPath, "PackageParametersInventory.csv"));
        }

        /// <summary>
        /// Generates the package relations inventory.
        /// </summary>
        private void GeneratePackageRelationsInventory(string outputPath)
        {
            // One row per reference from a calling package to a called package, keyed by the
            // caller's name and the recorded called name.
            var relationItems = new List<PackageRelationInventoryItem>();

            foreach (var package in _packages)
            {
                foreach (var reference in package.PackageReferences)
                {
                    // The called package is identified only by the stored name, so no check is
                    // made here that it exists among the loaded packages.
                    relationItems.Add(new PackageRelationInventoryItem
                    {
                        CallerPackageName = package.Name,
                        CalledPackageName = reference.CalledPackageName,
                        ExecutionType = reference.ExecutionType,
                        Summary = reference.Summary
                    });
                }
            }

            // Written as PackageRelationsInventory.csv.
            WriteToCSV(relationItems, Path.Combine(outputPath, "PackageRelationsInventory.csv"));
        }

        /// <summary>
        /// Generates the project inventory.
        /// </summary>
        private void GenerateProjectInventory(string outputPath)
        {
            // One row per project with package, connection and parameter counts taken from the
            // project object itself.
            var projectItems = new List<ProjectInventoryItem>();

            foreach (var project in _projects)
            {
                // The counts come from the project's own lists, not from _packages or
                // _connections, so they can differ from the totals in Summary.csv.
                projectItems.Add(new ProjectInventoryItem
                {
                    ProjectName = project.Name,
                    FilePath = project.FilePath,
                    DatabaseName = project.DatabaseName,
                    ProductVersion = project.ProductVersion,
                    ProtectionLevel = project.ProtectionLevel,
                    NumberOfPackages = project.Packages.Count,
                    NumberOfConnections = project.ConnectionManagers.Count,
                    NumberOfParameters = project.Parameters.Count,
                    Summary = $"Project with {project.Packages.Count} packages, {project.ConnectionManagers.Count} connections, and {project.Parameters.Count} parameters"
                });
            }

            // With no projects supplied, this file contains only the header.
            WriteToCSV(projectItems, Path.Combine(outputPath, "ProjectInventory.csv"));
        }

        /// <summary>
        /// Generates the project parameters inventory.
        /// </summary>
        private void GenerateProjectParametersInventory(string outputPath)
        {
            // Same masking rule as package parameters, with the project's Required flag and
            // Description added.
            var parameterItems = new List<ProjectParameterInventoryItem>();

            foreach (var project in _projects)
            {
                foreach (var parameter in project.Parameters)
                {
                    // A sensitive default value is replaced by "[SENSITIVE]" before it reaches the
                    // file.
                    parameterItems.Add(new ProjectParameterInventoryItem
                    {
                        ProjectName = project.Name,
                        ParameterName = parameter.Name,
                        DataType = parameter.DataType.ToString(),
                        DefaultValue = parameter.Sensitive ? "[SENSITIVE]" : parameter.DefaultValue,
                        Sensitive = parameter.Sensitive,
                        Required = parameter.Required,
                        Description = parameter.Description,
                        Summary = $"{parameter.DataType} parameter {(parameter.Sensitive ? "(sensitive)" : string.Empty)}"
                    });
                }
            }

            // Written as ProjectParametersInventory.csv.
            WriteToCSV(parameterItems, Path.Combine(outputPath, "ProjectParametersInventory.csv"));
        }

        /// <summary>
        /// Generates the summary inventory.
        /// </summary>
        private void GenerateSummaryInventory(string outputPath)
        {
            // Rows are added in a fixed order: totals, per-project package counts, orphans,
            // connections, tasks, task types, components, SQL components and variables.
            var summaryItems = new List<SummaryInventoryItem>();

            // Project statistics
            AddSummaryItem(summaryItems, "Projects", _projects.Count, "Total SSIS projects found in solution");
            // This total counts the loaded package list, whether or not each package belongs to a
            // project.
            AddSummaryItem(summaryItems, "Packages", _packages.Count, "Total SSIS packages found in solution");
            
            // Package distribution
            foreach (var project in _projects)
            {
                // One row per project, so two projects with the same name produce two rows with
                // the same label.
                AddSummaryItem(summaryItems, $"Packages in {project.Name}", project.Packages.Count, $"Packages in project {project.Name}");
            }
            
            // Orphan packages not in a project
            var orphanPackages = _packages.Count - _projects.Sum(p => p.Packages.Count);
            // The orphan count is the loaded package total minus the summed project package
            // counts. For example, 10 packages and projects holding 4 and 3 give 3 orphans. The
            // row is only added when that difference is positive.
            if (orphanPackages > 0)
            {
                AddSummaryItem(summaryItems, "Orphan Packages", orphanPackages, "Packages not associated with a project");
            }

            // Connection statistics
            var projectConnections = _connections.Count;
            // Package connections are summed across packages, so a connection used in several
            // packages is counted once per package.
            var packageConnections = _packages.Sum(p => p.Connections.Count);
            // The count is the combined total, and the details text shows the two parts, e.g. "2
            // project connections, 5 package connections".
            AddSummaryItem(summaryItems, "Connections", projectConnections + packageConnections,
                $"{projectConnections} project connections, {packageConnections} package connections");

            // Task and data flow statistics
            var taskCount = _packages.Sum(p => p.Tasks.Count);
            // Tasks are counted across all packages, including data flow tasks.
            AddSummaryItem(summaryItems, "Tasks", taskCount, "Tasks across all packages");

            // Task type breakdown
            var taskTypeBreakdown = _packages.SelectMany(p => p.Tasks)
                .GroupBy(t => t.TaskType)
                .Select(g => new { Type = g.Key, Count = g.Count() })
                .OrderByDescending(g => g.Count);

            // Groups are ordered by descending count; ties keep the order in which each task type
            // first appeared, because OrderByDescending is stable.
            foreach (var taskType in taskTypeBreakdown)
            {
                // The label removes every "Microsoft." occurrence, e.g. "Microsoft.Pipeline"
                // becomes "Tasks - Pipeline", while the details column keeps the full type.
                AddSummaryItem(summaryItems, $"Tasks - {taskType.Type.Replace("Microsoft.", "")}", taskType.Count, taskType.Type);
            }

            // Data flow components
            var dataFlowComponentCount = _packages.SelectMany(p => p.Tasks).Where(t => t.TaskType == "Microsoft.Pipeline").Sum(t => t.DataFlowComponents.Count);
            // Only components under "Microsoft.Pipeline" tasks are counted, matching the data flow
            // components file.
            AddSummaryItem(summaryItems, "Data Flow Components", dataFlowComponentCount, $"Total components in all data flows");

            // SQL usage
            var componentsWithSQL = _packages.SelectMany(p => p.Tasks)
                .Where(t => t.TaskType == "Microsoft.Pipeline")
                .SelectMany(t => t.DataFlowComponents)
                .Count(c => c.ContainsSQLCode);
            // Counts components flagged ContainsSQLCode; SQL held by non-pipeline tasks is not
            // included in this row.
            AddSummaryItem(summaryItems, "SQL-containing Components", componentsWithSQL, "Components that contain SQL code");

            // Variables
            var variableCount = _packages.Sum(p => p.Variables.Count);
            // Variables are counted per package, so a variable defined in two packages counts
            // twice.
            AddSummaryItem(summaryItems, "Variables", variableCount, "Total variables across all packages");

            // Written as Summary.csv, with one row per added item.
            WriteToCSV(summaryItems, Path.Combine(outputPath, "Summary.csv"));
        }

        /// <summary>
        /// Generates the task inventory.
        /// </summary>
        private void GenerateTaskInventory(string outputPath)
        {
            // One row per task across all packages, with bindings flattened into text.
            var taskItems = new List<TaskInventoryItem>();

            foreach (var package in _packages)
            {
                // Each task goes through GetTaskSummary and FormatTaskBindings before its row is
                // built.
                foreach (var task in package.Tasks)
                {
                    // Determine task type (trim namespace)
                    string taskType = task.TaskType.Replace("Microsoft.", "");

                    // Create summary based on task type
                    string summary = GetTaskSummary(task);

                    // Format result bindings
                    string resultBindings = FormatTaskBindings(task.ResultBindings, rb => $"{rb.ResultName} -> {rb.VariableName}");

                    // Format parameter bindings
                    string parameterBindings = FormatTaskBindings(task.ParameterBindings,
                        pb => $"{pb.ParameterName}({pb.Direction}) -> {pb.VariableName}");

                    // TaskType is the shortened form with "Microsoft." removed, e.g.
                    // "Microsoft.ExecuteSQLTask" becomes "ExecuteSQLTask". Result bindings look
                    // like "Result -> User::Var", parameter bindings like "P0(Input) ->
                    // User::Var", joined with ", ".
                    taskItems.Add(new TaskInventoryItem
                    {
                        PackageName = package.Name,
                        TaskId = task.TaskId,
                        RefID = task.RefID,
                        TaskName = task.Name,
                        TaskType = taskType,
                        ParentContainer = task.ParentContainer,
                        ParentContainerName = task.ParentContainerName,
                        ConnectionId = task.ConnectionId,
                        Description = task.Description,
                        ContainsSQLCode = task.ContainsSQLCode,
                        SqlCommand = task.SqlCommand,
                        Summary = summary,
                        ExecutionOrder = task.ExecutionOrder,
                        ResultBindings = resultBindings,
                        ParameterBindings = parameterBindings
                    });
                }
            }

            // Written as TaskInventory.csv.
            WriteToCSV(taskItems, Path.Combine(outputPath, "TaskInventory.csv"));
        }

        /// <summary>
        /// Generates the transformation details inventory.
        /// </summary>
        private void GenerateTransformationDetailsInventory(string outputPath)
        {
            // The same pipeline components as the data flow file, but with column lists and SQL
            // parameters.
            var transformationItems = new List<TransformationDetailInventoryItem>();

            foreach (var package in _packages)
            {
                // Only exact "Microsoft.Pipeline" tasks are read, as in the other data flow
                // inventories.
                var dataFlowTasks = package.Tasks.Where(t => t.TaskType == "Microsoft.Pipeline");

                foreach (var task in dataFlowTasks)
                {
                    foreach (var component in task.DataFlowComponents)
                    {
                        // Column lists are joined with ", ", so an empty list gives an empty cell.
                        // The SQL fields are blanked unless ContainsSQLCode is set, so a stored
                        // command on an unflagged component is not written. The summary reads e.g.
                        // "Lookup with 3 input columns and 2 output columns".
                        transformationItems.Add(new TransformationDetailInventoryItem
                        {
                            PackageName = package.Name,
                            DataFlowName = task.Name,
                            DataFlowId = component.DataFlowId,
                            RefID = component.RefID,
                            ComponentName = component.Name,
                            TransformationType = component.ComponentType,
                            ConnectionId = component.ConnectionId,
                            SourceColumns = string.Join(", ", component.InputColumns),
                            TargetColumns = string.Join(", ", component.OutputColumns),
                            ContainsSQLCode = component.ContainsSQLCode,
                            SqlCommand = component.ContainsSQLCode ? component.SqlCommand : string.Empty,
                            SqlCommandParam = component.ContainsSQLCode ? component.SqlCommandParam : string.Empty,
                            Summary = $"{component.ComponentType} with {component.InputColumns.Count} input columns and {component.OutputColumns.Count} output columns",
                            ExecutionOrder = component.ExecutionOrder
                        });
                    }
                }
            }

            // Written as TransformationDetailsInventory.csv.
            WriteToCSV(transformationItems, Path.Combine(outputPath, "TransformationDetailsInventory.csv"));
        }

        /// <summary>
        /// Generates the variables inventory.
        /// </summary>
        private void GenerateVariablesInventory(string outputPath)
        {
            // One row per package variable, with UsedInComponents joined into one ", "-separated
            // cell.
            var variableItems = new List<VariableInventoryItem>();

            foreach (var package in _packages)
            {
                foreach (var variable in package.Variables)
                {
                    // DataType is written through ToString, so an enum value appears as its member
                    // name.
                    variableItems.Add(new VariableInventoryItem
                    {
                        PackageName = package.Name,
                        VariableName = variable.Name,
                        Namespace = variable.Namespace,
                        DataType = variable.DataType.ToString(),
                        DefaultValue = variable.DefaultValue,
                        IsReadOnly = variable.IsReadOnly,
                        ParentContainer = variable.ParentContainer,
                        UsedInComponents = string.Join(", ", variable.UsedInComponents),
                        Description = variable.Description
                    });
                }
            }

            // Written as VariablesInventory.csv.
            WriteToCSV(variableItems, Path.Combine(outputPath, "VariablesInventory.csv"));
        }

        /// <summary>
        /// Adds a count item to the summary inventory.
        /// </summary>
        private void AddSummaryItem(List<SummaryInventoryItem> items, string objectType, int count, string details)
        {
            // Builds one label, count and details row for the summary list passed in; it has no
            // other effect.
            items.Add(new SummaryInventoryItem
            {
                ObjectType = objectType,
                Count = count,
                Details = details
            });
        }

        /// <summary>
        /// Gets a summary description for a task.
        /// </summary>
        private string GetTaskSummary(Task task)
        {
            // The checks run in order, so a pipeline task is described by its component count even
            // if it is flagged as containing SQL.
            if (task.TaskType == "Microsoft.Pipeline")
            {
                return $"Data Flow with {task.DataFlowComponents.Count} components";
            }
            else if (task.ContainsSQLCode)
            {
                // Any other task flagged ContainsSQLCode gets this fixed text, no matter what its
                // type is.
                return "Task contains SQL code";
            }
            else if (task.TaskType.Contains("STOCK:"))
            {
                // Types containing "STOCK:" are treated as containers; this test is case-sensitive
                // and matches anywhere in the string.
                return "Container task";
            }
            else
            {
                // Otherwise the type itself is used with every "Microsoft." removed, e.g.
                // "Microsoft.ScriptTask" gives "ScriptTask".
                return task.TaskType.Replace("Microsoft.", "");
            }
        }

        /// <summary>
        /// Formats task bindings for inventory.
        /// </summary>
        private string FormatTaskBindings<T>(IEnumerable<T> bindings, Func<T, string> formatter)
        {
            // Null or empty bindings give an empty cell rather than an exception. Any() and Select
            // each enumerate the sequence, so it is read twice.
            if (bindings == null || !bindings.Any())
            {
                return string.Empty;
            }

            // Each binding is rendered by the caller's formatter and the results are joined with
            // ", ".
            return string.Join(", ", bindings.Select(formatter));
        }

        /// <summary>
        /// Writes a list of items to a CSV file.
        /// </summary>
        private void WriteToCSV<T>(List<T> items, string filePath)
        {
            // A null list writes nothing at all, not even a header, unlike an empty list.
            if (items == null)
            {
                return;
            }

            // Columns follow the order in which GetProperties returns the item type's public
            // properties; every public property becomes a column.
            var properties = typeof(T).GetProperties();

            // Create header
            var sb = new StringBuilder();
            // Header names are the property names, each wrapped in double quotes.
            sb.AppendLine(string.Join(",", properties.Select(p => $"\"{p.Name}\"")));

            // Add data rows
            if (items.Any())
            {
                foreach (var item in items)
                {
                    // Values are rendered with ToString, and null becomes an empty string. Quotes
                    // inside a value are doubled and the whole value is wrapped in quotes, so say
                    // "hi" becomes "say ""hi""". This lets commas and quotes survive inside a
                    // cell.
                    var values = properties.Select(p =>
                    {
                        var value = p.GetValue(item)?.ToString() ?? string.Empty;
                        // Escape quotes and add quotes
                        return $"\"{value.Replace("\"", "\"\"")}\"";
                    });
                    // Each row ends with AppendLine, so line breaks follow Environment.NewLine. A
                    // value that itself contains a newline stays inside its quotes.
                    sb.AppendLine(string.Join(",", values));
                }
            }

            // Ensure directory exists
            var directory = Path.GetDirectoryName(filePath);
            // The output directory is created on demand; a bare file name has an empty directory
            // part and is written to the current directory.
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // WriteAllText overwrites any existing file of the same name, so each run replaces the
            // previous inventory rather than appending to it.
            File.WriteAllText(filePath, sb.ToString());
        }
    }
}
