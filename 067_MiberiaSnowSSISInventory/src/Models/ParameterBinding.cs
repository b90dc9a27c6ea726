namespace Miberia.Snow.SSISInventory.Models;

/// <summary>
/// One binding from a parameter in a task's SQL command to a package variable or parameter.
/// </summary>
public class ParameterBinding
{
    public string ParameterName { get; set; }           // Name of parameter in SQL command (e.g., @StartDate)
    public string VariableName { get; set; }            // Name of variable or parameter being bound (e.g., User::StartDate)
    public string Namespace { get; set; }               // Namespace of the variable (User, System, etc.)
    public string Direction { get; set; }               // Input/Output
    /// <summary>
    /// Gives the ordinal position used when parameters are matched by position rather than by name.
    /// </summary>
    public int ParameterIndex { get; set; }             // Ordinal position in the command
    public string DataType { get; set; }                // Data type, if available
    public int ParameterSize { get; set; }              // Size if applicable
    /// <summary>
    /// At most one of the three resolved references is expected to be set, depending on where the
    /// name was found.
    /// </summary>
    public Variable Variable { get; set; }              // Resolved variable (if applicable)
    public Parameter Parameter { get; set; }            // Resolved parameter (if applicable)
    public ProjectParameter ProjectParameter { get; set; }   // Resolved project parameter (if applicable)

    // Helper method to get the full variable name with namespace
    public string GetVariableName() => "@" + Namespace + "_" + VariableName;
}
