/*
 * Decides whether an expression refers to a column declared with a collation, by looking the name
 * up in the context's symbol resolver and inspecting the constraint types recorded for that
 * column. Function calls are searched recursively through their arguments. LIKE expressions are
 * searched through a function on their left side. TRIM is searched through its source operand when
 * that operand is a single or qualified name.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.Utilities;

public static class CollationUtils
{
    /// <summary>
    /// Depth-first over the arguments, it returns true at the first argument that is a collated
    /// column or a nested function containing one; a non-function expression gives false.
    /// </summary>
    public static bool ArgumentsHaveCollate(SqlExpr expression, T12ToSnowReplacerContext ctx)
    {
        if (expression is SqlFunctionExpr sqlFxExp)
        {
            var args = sqlFxExp.ArgumentList.Arguments;
            foreach (var arg in args)
            {
                var argExpr = arg.GetExpression();
                if (argExpr is null)
                {
                    continue;
                }

                if (IsCollateColumn(argExpr, ctx))
                {
                    return true;
                }

                if (ArgumentsHaveCollate(argExpr, ctx))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public static bool IsCollateColumn(SqlExpr expression, T12ToSnowReplacerContext ctx)
    {
        if (expression is ISqlName sqlName)
        {
            return IsCollate(sqlName.GetName(), ctx);
        }

        return false;
    }

    /// <summary>
    /// Only a function call on the left side is examined, so a bare collated column on the left
    /// yields false here.
    /// </summary>
    public static bool IsLikeCollate(SqlLikeExpression node, T12ToSnowReplacerContext ctx)
    {
        if (node.Left is SqlFunctionExpr sqlFuncExpr)
        {
            return ArgumentsHaveCollate(sqlFuncExpr, ctx);
        }

        return false;
    }

    public static bool TrimArgumentsHaveCollate(
        SqlTrimFunction expression,
        T12ToSnowReplacerContext ctx)
    {
        return expression.Operands.Source switch
        {
            SqlSingleNameExpr sqlSingleNameExpr => IsCollateColumn(sqlSingleNameExpr, ctx),
            SqlQualifiedNameExpr sqlQualifiedNameExpr => IsCollateColumn(sqlQualifiedNameExpr, ctx),
            _ => false
        };
    }

    /// <summary>
    /// A column counts as collated if its constraint types include SqlCollate, or include both a
    /// character-set attribute and NOT CASESPECIFIC; unknown names, non-column symbols and a null
    /// constraint list give false.
    /// </summary>
    private static bool IsCollate(string name, T12ToSnowReplacerContext ctx)
    {
        if (ctx.SymbolResolver.GetSymbol(
            Miberia.AnsiSql.SymbolTable.SqlSymbolKeyFactory.Instance.CreateKey(name))
            is not Miberia.AnsiSql.SymbolTable.ColumnSymbol columnSymbol)
        {
            return false;
        }

        if (columnSymbol.ColumnConstraintTypes is null)
        {
            return false;
        }

        if (columnSymbol.ColumnConstraintTypes.Contains(
            typeof(SqlCollate).FullName))
        {
            return true;
        }

        if (columnSymbol.ColumnConstraintTypes.Contains(
            typeof(Miberia.T12Data.Sql.Ast.TdCharacterSetDataTypeAttribute).FullName)
            && columnSymbol.ColumnConstraintTypes.Contains(
            typeof(Miberia.T12Data.Sql.Ast.TdNotCaseSpecificColumnConstraint).FullName))
        {
            return true;
        }

        return false;
    }
}
