/*
 * Flat row types for the inventory export, one per kind of object found in projects and packages.
 * Most of them copy fields from the matching model and add the owning package or project name.
 * Where a model holds a list, such as bindings, columns or the components that use a variable, the
 * row holds a single string instead. Counts are plain integers, so each row can be written out
 * with no nested data.
 */
namespace Miberia.Snow.SSISInventory.Models;

/// <summary>
/// The fields of a package connection, with the name of the package that owns it.
/// </summary>
public class ConnectionInventoryItem
{
    public string ConnectionId { get; set; }
    public string ConnectionName { get; set; }
    public string RefID { get; set; }
    public string PackageName { get; set; }
    public string ConnectionType { get; set; }
    public string ConnectionString { get; set; }
    public bool IsSource { get; set; }
    public bool IsDestination { get; set; }
    public string Summary { get; set; }
}

/// <summary>
/// One precedence link between two tasks, with the package it belongs to. The task references are
/// named SourceTaskName and DestinationTaskName here.
/// </summary>
public class ControlFlowDependencyInventoryItem
{
    public string RefID { get; set; }
    public string PackageName { get; set; }
    public string ParentContainer { get; set; }
    public string SourceTaskName { get; set; }
    public string DestinationTaskName { get; set; }
    public int SequenceNumber { get; set; }
    public int SourceExecutionOrder { get; set; }
    public int DestinationExecutionOrder { get; set; }
}

/// <summary>
/// A component row without the column lists. ContainsSQL is a stored value here, unlike the
/// computed property on the model, so whoever fills the row has to set it.
/// </summary>
public class DataFlowComponentInventoryItem
{
    public string ComponentName { get; set; }
    public string RefID { get; set; }
    public string PackageName { get; set; }
    public string DataFlowName { get; set; }
    public string DataFlowId { get; set; }
    public string ParentContainerName { get; set; }
    public string ComponentType { get; set; }
    public string ConnectionId { get; set; }        
    public string PrecedenceInputComponent { get; set; }
    public string PrecedenceOutputComponent { get; set; }
    public int ExecutionOrder { get; set; }
    public bool ContainsSQL { get; set; }            
    public string SqlCommand { get; set; }           
    public string SqlCommandParam { get; set; }      
    public string Description { get; set; }
}

/// <summary>
/// An event handler plus the name of the package where it was found.
/// </summary>
public class EventHandlerInventoryItem
{
    public string DTSID { get; set; }
    public string TaskName { get; set; }
    public string PackageName { get; set; }
    public string ParentContainer { get; set; }
    public string EventHandlerType { get; set; }
    public string ExecutableType { get; set; }
    public string ExecutableName { get; set; }
    public string Description { get; set; }
}

/// <summary>
/// One package, with its tasks, connections, variables and data flow tasks reduced to counts.
/// ExecutionFlow and Summary are free-text strings.
/// </summary>
public class PackageInventoryItem
{
    public string PackageName { get; set; }
    public string PackageId { get; set; }
    public string RefID { get; set; }
    public string ProjectName { get; set; }
    public string FilePath { get; set; }
    public string Description { get; set; }            
    public string Summary { get; set; }
    public string ExecutionFlow { get; set; }
    public int NumberOfTasks { get; set; }
    public int NumberOfConnections { get; set; }
    public int NumberOfVariables { get; set; }
    public int NumberOfDataFlowTasks { get; set; }
}

/// <summary>
/// A package parameter together with its owning package name.
/// </summary>
public class PackageParameterInventoryItem
{
    public string ParameterName { get; set; }
    public string PackageName { get; set; }
    public string DataType { get; set; }
    public string DefaultValue { get; set; }
    public bool Sensitive { get; set; }
    public string Summary { get; set; }
}

/// <summary>
/// One call from one package to another, with a caller name added to what the reference model
/// holds.
/// </summary>
public class PackageRelationInventoryItem
{
    public string CallerPackageName { get; set; }
    public string CalledPackageName { get; set; }
    public string ExecutionType { get; set; }
    public string Summary { get; set; }
}

/// <summary>
/// One project, with its package, connection and parameter totals stored as counts.
/// </summary>
public class ProjectInventoryItem
{
    public string ProjectName { get; set; }
    public string FilePath { get; set; }
    public string DatabaseName { get; set; }
    public string ProductVersion { get; set; }
    public string ProtectionLevel { get; set; }
    public int NumberOfPackages { get; set; }
    public int NumberOfConnections { get; set; }
    public int NumberOfParameters { get; set; }
    public string Summary { get; set; }
}

/// <summary>
/// A project-level parameter, including its Required flag and the project it belongs to.
/// </summary>
public class ProjectParameterInventoryItem
{
    public string ProjectName { get; set; }
    public string ParameterName { get; set; }
    public string DataType { get; set; }
    public string DefaultValue { get; set; }
    public bool Sensitive { get; set; }
    public bool Required { get; set; }
    public string Description { get; set; }
    public string Summary { get; set; }
}

/// <summary>
/// One aggregate line: an object type, how many of it were found, and free-text details.
/// </summary>
public class SummaryInventoryItem
{
    public string ObjectType { get; set; }
    public int Count { get; set; }
    public string Details { get; set; }
}

/// <summary>
/// A task row. ResultBindings and ParameterBindings are single strings here, while the Task model
/// holds them as lists.
/// </summary>
public class TaskInventoryItem
{
    public string TaskName { get; set; }
    public string TaskId { get; set; }
    public string RefID { get; set; }
    public string PackageName { get; set; }
    public string ParentContainer { get; set; }
    public string ParentContainerName { get; set; }
    public string TaskType { get; set; }     
    public string ConnectionId { get; set; }  
    public int ExecutionOrder { get; set; }
    public bool ContainsSQLCode { get; set; }       
    public string SqlCommand { get; set; }
    public string ResultBindings { get; set; }            
    public string ParameterBindings { get; set; }        
    public string Description { get; set; }
    public string Summary { get; set; }
}

/// <summary>
/// Describes a transformation. Its source and target columns are each held in one string rather
/// than in the model's lists.
/// </summary>
public class TransformationDetailInventoryItem
{
    public string ComponentName { get; set; }
    public string RefID { get; set; }
    public string PackageName { get; set; }
    public string DataFlowName { get; set; }
    public string DataFlowId { get; set; }
    public string TransformationType { get; set; }
    public string ConnectionId { get; set; }
    public string SourceColumns { get; set; }
    public string TargetColumns { get; set; }
    public int ExecutionOrder { get; set; }
    public bool ContainsSQLCode { get; set; }
    public string SqlCommand { get; set; }
    public string SqlCommandParam { get; set; }
    public string Summary { get; set; }
}

/// <summary>
/// A variable row. UsedInComponents is a single string here, while the Variable model holds a list.
/// </summary>
public class VariableInventoryItem
{
    public string VariableName { get; set; }
    public string PackageName { get; set; }
    public string Namespace { get; set; }
    public string ParentContainer { get; set; }
    public string DataType { get; set; }
    public string DefaultValue { get; set; }
    public bool IsReadOnly { get; set; }
    public string UsedInComponents { get; set; } // List of components that use this variable
    public string Description { get; set; }
}
