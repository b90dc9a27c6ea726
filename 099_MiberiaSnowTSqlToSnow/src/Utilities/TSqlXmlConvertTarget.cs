/*
 * Tells whether the first argument in a list is a data-type argument of the Xml type. An empty
 * list gives false.
 */
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public static class TSqlXmlConvertTarget
{
    public static bool NamesXmlType(SqlArgumentList arguments)
    {
        return arguments.Arguments.Count > 0
            && arguments.Arguments.First.GetExpr() is TSqlDataTypeArgument { DataType.Value: SqlType.Xml };
    }
}
