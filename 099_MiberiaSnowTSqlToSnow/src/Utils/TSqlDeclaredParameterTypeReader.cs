using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Reads each parameter's declared data type off a T-SQL routine definition.
/// </summary>
public static class TSqlDeclaredParameterTypeReader
{
    /// <summary>
    /// The named parameters of the routine definition mapped to their declared types, read
    /// straight off the parameter declarations. Empty when the routine takes no parameters.
    /// </summary>
    public static Dictionary<string, SqlDataType?> Read(SqlCreateFunction node)
    {
        // Names are compared with T-SQL identifier rules, so differently cased parameter names map
        // to one entry.
        Dictionary<string, SqlDataType?> types = new(new IdentifierNameComparer(TSqlSymbolKeyFactory.Instance));

        if (!node.ParameterList.HasValue)
        {
            return types;
        }

        foreach (SqlParameterDeclaration parameter in node.ParameterList.Value.ParametersDeclarionList)
        {
            // Unnamed parameters and parameters without a data type are skipped; a duplicate name
            // keeps the last declaration's type.
            if (parameter.Name.HasValue && parameter.GetParameterType() is SqlDataType type)
            {
                types[parameter.GetParameterName()] = type;
            }
        }

        return types;
    }
}
