using System.Xml.Linq;
using Miberia.Snow.SSISInventory.Models.Enums;
using Task = Miberia.Snow.SSISInventory.Models.Task;

namespace Miberia.Snow.SSISInventory.Parsers;

/// <summary>
/// Base parser for executable elements in SSIS DTSX packages (EXTRACT-INV-006)
/// </summary>
public abstract class BaseExecutableParser : BaseParser
{
    protected readonly TaskParser _taskParser;
    protected readonly PackageReferenceParser _packageReferenceParser;

    /// <summary>
    /// Initializes a new instance of the BaseExecutableParser class
    /// </summary>
    protected BaseExecutableParser()
    {
        _taskParser = new TaskParser();
        _packageReferenceParser = new PackageReferenceParser();
    }

    /// <summary>
    /// Parses executable tasks and containers from DTSX XML with proper container hierarchy support
    /// Handles parent-child container relationships and proper container naming
    /// </summary>
    protected List<Task> ParseExecutables(XElement executableElement, Models.Package package, string parentContainer, string parentContainerName)
    {
        var tasks = new List<Task>();

        try
        {
            // A missing Executables element is a leaf executable and yields an empty list, not an
            // error.
            var executablesElement = executableElement.Element(dts + "Executables");
            if (executablesElement == null)
                return tasks;

            foreach (var execution in executablesElement.Elements(dts + "Executable"))
            {
                // The per-executable try keeps one malformed sibling from stopping the rest; its
                // error is recorded under its ObjectName and the loop moves on.
                try
                {
                    var taskType = GetAttributeValue(execution, "CreationName", dts);
                    // Only the exact string "True" counts as disabled; "true" or a missing
                    // attribute leaves the task enabled.
                    var isDisabled = GetAttributeValue(execution, "Disabled", dts) == "True";

                    // Parse task details using TaskParser - let it handle disabled adjustment internally
                    var task = _taskParser.Parse(execution, package, parentContainer, parentContainerName, isDisabled);

                    // Add TaskParser errors to base parser errors
                    if (_taskParser.ErrorMessages?.Any() == true)
                    {
                        // The shared TaskParser keeps its own error list, so anything it still
                        // holds from an earlier executable is copied again here.
                        ErrorMessages.AddRange(_taskParser.ErrorMessages);
                    }

                    // The task is added before its children are parsed, so a container always
                    // precedes its nested tasks in both lists.
                    tasks.Add(task);
                    package.Tasks.Add(task);

                    // Handle nested tasks for containers
                    ProcessSpecialTaskTypes(execution, taskType, task, package);

                    // Parse child elements (containers, event handlers, variables, precedence constraints)
                    ProcessChildElements(execution, task, package, tasks, parentContainerName);
                }
                catch (Exception ex)
                {
                    var executableName = GetAttributeValue(execution, "ObjectName", dts);
                    var errorMsg = $"Error parsing executable {executableName}: {ex.Message}";
                    ErrorMessages.Add(errorMsg);
                }
            }
        }
        catch (Exception ex)
        {
            var errorMsg = $"Error parsing executables: {ex.Message}";
            ErrorMessages.Add(errorMsg);
        }

        return tasks;
    }

    /// <summary>
    /// Processes special task types that require additional parsing (e.g., package references)
    /// </summary>
    private void ProcessSpecialTaskTypes(XElement executable, string taskType, Task task, Models.Package package)
    {
        // Handle Execute Package tasks - these reference other DTSX packages
        if (taskType == "Microsoft.ExecutePackageTask")
        {
            // Only Execute Package tasks are passed on, and a null reference result is dropped
            // without an error.
            var packageReference = _packageReferenceParser.Parse(executable);
            if (packageReference != null)
            {
                package.PackageReferences.Add(packageReference);
            }
        }
    }

    /// <summary>
    /// Processes child elements of an executable (containers, event handlers, variables, precedence constraints)
    /// Enhanced to support proper container hierarchy
    /// </summary>
    private void ProcessChildElements(XElement executable, Task task, Models.Package package, List<Task> tasks, string parentContainerName)
    {
        // Handle Event Handlers
        ProcessEventHandlers(executable, package);

        // Handle Variables
        ProcessVariables(executable, package, task);

        // Handle Precedence Constraints and nested containers
        ProcessContainers(executable, task, package, tasks, parentContainerName);
    }

    /// <summary>
    /// Processes event handlers within an executable element
    /// </summary>
    private void ProcessEventHandlers(XElement executable, Models.Package package)
    {
        // Returning early skips building a parser for executables without event handlers.
        if (!executable.Elements(dts + "EventHandlers").Any())
            return;

        try
        {
            // A fresh parser per call means its ErrorMessages hold only this executable's errors.
            var eventHandlerParser = new EventHandlerParser();
            var eventHandlers = eventHandlerParser.Parse(executable, package);

            if (eventHandlerParser.ErrorMessages?.Any() == true)
            {
                ErrorMessages.AddRange(eventHandlerParser.ErrorMessages);
            }

            if (eventHandlers.Any())
            {
                package.EventHandlers.AddRange(eventHandlers);
            }
        }
        catch (Exception ex)
        {
            var errorMsg = $"Error processing event handlers: {ex.Message}";
            ErrorMessages.Add(errorMsg);
        }
    }

    /// <summary>
    /// Processes variables within an executable element
    /// </summary>
    private void ProcessVariables(XElement executable, Models.Package package, Task task)
    {
        // Returning early skips building a parser for executables without variables.
        if (!executable.Elements(dts + "Variables").Any())
            return;

        try
        {
            var variableParser = new VariableParser();
            var variables = variableParser.Parse(executable);

            if (variableParser.ErrorMessages?.Any() == true)
            {
                ErrorMessages.AddRange(variableParser.ErrorMessages);
            }

            if (variables.Any())
            {
                // Add variables to both task and package level
                package.Variables.AddRange(variables);
                // The same Variable instances go into both lists, so a change to one is seen
                // through the other.
                task.Variables.AddRange(variables);
            }
        }
        catch (Exception ex)
        {
            var errorMsg = $"Error processing variables: {ex.Message}";
            ErrorMessages.Add(errorMsg);
        }
    }

    /// <summary>
    /// Processes containers and precedence constraints within an executable element
    /// Enhanced to build proper container names
    /// </summary>
    private void ProcessContainers(XElement executable, Task task, Models.Package package, List<Task> tasks, string parentContainerName)
    {
        // Handle Containers (nested executables) if this is a container task
        if (IsContainerTask(task.TaskType))
        {
            // Build the full container name for child elements
            var fullContainerName = $"{parentContainerName}.{task.Name}";

            // Parse child executables recursively with the container's ID and full name as parent context
            var childTasks = ParseExecutables(executable, package, task.TaskId, fullContainerName);
            // Child tasks were already added to package.Tasks by the recursive call; only the
            // caller's list is extended here.
            tasks.AddRange(childTasks);

            // Handle Precedence Constraints
            if (executable.Elements(dts + "PrecedenceConstraints").Any())
            {
                // Constraints are parsed after the children so that package.Tasks already holds
                // the tasks they link.
                try
                {
                    var precedenceConstraintParser = new PrecedenceConstraintParser();
                    // Only container executables reach this point, so precedence constraints on
                    // any other executable are never read.
                    var precedenceConstraints = precedenceConstraintParser.Parse(executable, package.Tasks);

                    if (precedenceConstraintParser.ErrorMessages?.Any() == true)
                    {
                        ErrorMessages.AddRange(precedenceConstraintParser.ErrorMessages);
                    }

                    if (precedenceConstraints.Any())
                    {
                        package.PrecedenceConstraints.AddRange(precedenceConstraints);
                    }
                }
                catch (Exception ex)
                {
                    var errorMsg = $"Error processing precedence constraints: {ex.Message}";
                    ErrorMessages.Add(errorMsg);
                }
            }
        }
    }

    /// <summary>
    /// Determines if a task type is a container that can have nested tasks
    /// </summary>
    private static bool IsContainerTask(string taskType)
    {
        // Only these three creation names are recursed into; any other container type has its
        // nested executables left unparsed.
        return taskType == "STOCK:SEQUENCE" ||
               taskType == "STOCK:FORLOOP" ||
               taskType == "STOCK:FOREACHLOOP";
    }
}
