/*
 * A package variable that renders itself as a T-SQL DECLARE named from its namespace and name.
 * Variables flagged as table names keep their default value unquoted, while other variables quote
 * it according to the data type.
 */
using System.Collections.Generic;
using Miberia.Snow.SSISInventory.Models.Enums;

namespace Miberia.Snow.SSISInventory.Models;

public class Variable
{
    public string Name { get; set; }
    public string Namespace { get; set; }   
    public string ParentContainer { get; set; }
    public string DataTypeString { get; set; }
    public DtsxDataType DataType { get; set; }        
    public string DefaultValue { get; set; }
    public bool IsReadOnly { get; set; }
    public string Description { get; set; }    
    public List<string> UsedInComponents { get; set; } = [];
    public bool IsTableName { get; set; }

    public string GetVariableName() => "@" + Namespace + "_" + Name;
    public string GetDeclaration()
    {
        var defaultValueString = string.Empty;

        // A table-name variable's default is written raw, never quoted, so it can stand for an
        // identifier; an empty default then gives no assignment.
        if (IsTableName)
        {
            defaultValueString = string.IsNullOrEmpty(DefaultValue) ? string.Empty : $" = {DefaultValue}";
        }
        else
        {
            // When the type needs quotes, single quotes are doubled inside the literal, so a
            // default of a'b becomes " = 'a''b'".
            defaultValueString = string.IsNullOrEmpty(DefaultValue) ? 
            string.Empty : 
            $" = {(DataType.NeedsQuotesInSqlDeclaration() ? $"'{DefaultValue.Replace("'", "''")}'" : DefaultValue)}";
        }
        
        // The SQL type comes from the DtsxDataType value, not from DataTypeString.
        return $"DECLARE {GetVariableName()} {DataType.ToSqlServerType()}{defaultValueString};";
    }
}
