/*
 * A package parameter that can render itself as a T-SQL DECLARE. The variable name is the
 * parameter name with "@" in front, so Name "Batch" gives "@Batch". The SQL type comes from the
 * DtsxDataType helpers.
 */
using Miberia.Snow.SSISInventory.Models.Enums;

namespace Miberia.Snow.SSISInventory.Models;

public class Parameter
{
    public string Name { get; set; }
    public string DataTypeString { get; set; }
    public DtsxDataType DataType { get; set; }        
    public string DefaultValue { get; set; }
    public string Summary { get; set; }
    public bool Sensitive { get; set; }

    public string GetVariableName() => "@" + Name;
    public string GetDeclaration()
    {           
        // An empty default gives no assignment. For a type that needs quotes, a default of O'Brien
        // becomes " = 'O''Brien'", because single quotes are doubled inside the literal.
        var defaultValueString = string.IsNullOrEmpty(DefaultValue) ? 
            string.Empty : 
            $" = {(DataType.NeedsQuotesInSqlDeclaration() ? $"'{DefaultValue.Replace("'", "''")}'" : DefaultValue)}";
        
        return $"DECLARE {GetVariableName()} {DataType.ToSqlServerType()}{defaultValueString};";
    }
}
