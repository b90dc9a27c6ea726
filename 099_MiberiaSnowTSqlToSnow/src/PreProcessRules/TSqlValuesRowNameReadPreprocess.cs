using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
/// <summary>
/// Marks T-SQL table value constructor rows whose cells read row names before Snow row braces are emitted.
/// </summary>
public class TSqlValuesRowNameReadPreprocess
    : BaseSearchAstDelegate<TSqlTableValueConstructorTableFactor, TSqlPreProcessContext>
{
    /// <summary>
    /// Detects name-read cells inside a parenthesized T-SQL VALUES row.
    /// </summary>
    protected override void EnterNodeLogic(TSqlTableValueConstructorTableFactor node, TSqlPreProcessContext ctx)
    {
        // A missing constructor is treated as having no rows; each row is flagged on its own.
        foreach (var row in node.TableValueConstructor?.ExpressionList ?? Sequence<SqlParenthesizedExpr, SqlComma>.Empty)
        {
            if (row?.Expr?.Any(ReadsName) == true)
            {
                TSqlUdfApplyDecorations.SetValuesRowReadsName(row, ctx.ItemInstance);
            }
        }

        base.EnterNodeLogic(node, ctx);
    }

    private static bool ReadsName(SqlExpr cell)
    {
        // Names that form part of a function's name are collected by reference so that calls such
        // as dbo.f(1) are not mistaken for name reads; two equal-looking names at different
        // positions stay distinct.
        var functionNameParts = cell.DescendentCompounds().OfType<SqlFunctionExpr>()
            .SelectMany(function => function.Name.DescendentCompounds())
            .ToHashSet<object>(ReferenceEqualityComparer.Instance);
        // A cell reads a name only when some name expression lies outside every function name, for
        // example the column in f(col).
        return cell.DescendentCompounds().OfType<SqlExprName>()
            .Any(name => !functionNameParts.Contains(name));
    }
}
