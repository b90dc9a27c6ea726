/*
 * Builds a name node from a table name string. A name without dots becomes a simple name, and a
 * dotted name becomes nested dot names built by a recursive walk from the last part leftward.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public static class TSqlDotNameUtilities
{
    public static SqlName? CreateNewTableName(
        string? tableName)
    {
        if (tableName == null)
        {
            return null;
        }

        if (tableName.Contains('.'))
        {
            var names = tableName.Split('.');
            return CreateDotName(
                names, SqlEmit.Instance.SimpleName(TSqlEmit.Instance.Ident(
                    names[^1])), names.Length - 2);
        }
        else
        {
            return SqlEmit.Instance.SimpleName(TSqlEmit.Instance.Ident(tableName));
        }
    }

    /// <summary>
    /// Wraps rightName with names[position] on its left and recurses toward index 0, so the result
    /// nests to the right; "db.s.t" gives DotName(db, DotName(s, t)).
    /// </summary>
    private static SqlDotName CreateDotName(
        string[] names,
        SqlName rightName,
        int position)
    {
        var currentValue = SqlEmit.Instance.SimpleName((SqlIdent)names[position]);
        if (position == 0)
        {
            return SqlEmit.Instance.DotName(currentValue,
                rightName);
        }

        return CreateDotName(
            names,
            SqlEmit.Instance.DotName(currentValue,
                rightName), position - 1);
    }
}
