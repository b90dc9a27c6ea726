/*
 * A project-level parameter that renders itself as a T-SQL DECLARE. It works like the package
 * Parameter, but its type is SSISDataType, so quoting and the SQL type name come from that enum's
 * helpers. The variable name is the name with "@" in front.
 */
using Miberia.Snow.SSISInventory.Models.Enums;

namespace Miberia.Snow.SSISInventory.Models;

public class ProjectParameter
{
    public string Name { get; set; }
    public string ID { get; set; }
    public string DataTypeString { get; set; }
    public SSISDataType DataType { get; set; }
    public string DefaultValue { get; set; }
    public string Description { get; set; }
    public bool Sensitive { get; set; }
    public bool Required { get; set; }

    public string GetVariableName() => "@" + Name;
    public string GetDeclaration()
    {           
        // An empty default leaves the DECLARE without an assignment. Quoted types double any
        // single quote, so It's becomes 'It''s'.
        var defaultValueString = string.IsNullOrEmpty(DefaultValue) ? 
            string.Empty : 
            $" = {(DataType.NeedsQuotesInSqlDeclaration() ? $"'{DefaultValue.Replace("'", "''")}'" : DefaultValue)}";
        
        return $"DECLARE {GetVariableName()} {DataType.ToSqlServerType()}{defaultValueString};";
    }
}
