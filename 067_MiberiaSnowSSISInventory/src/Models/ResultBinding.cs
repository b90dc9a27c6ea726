namespace Miberia.Snow.SSISInventory.Models;

/// <summary>
/// Maps one result column or ordinal of a task's query to a variable or parameter.
/// </summary>
public class ResultBinding
{
    public string ResultName { get; set; }              // Name of result column in SQL
    public string VariableName { get; set; }            // Name of variable or parameter being bound
    public string Namespace { get; set; }               // Namespace of the variable (User, System, Project, etc.)
    public int ResultIndex { get; set; }                // Ordinal position in the result set
    public string DataType { get; set; }                // Data type, if available
    public Variable Variable { get; set; }              // Resolved variable (if applicable)
    public Parameter Parameter { get; set; }            // Resolved parameter (if applicable)
    public ProjectParameter ProjectParameter { get; set; }   // Resolved project parameter (if applicable)
        
    // Helper method to get the full variable name with namespace
    public string GetVariableName() => Namespace + "_" + VariableName;    
}
