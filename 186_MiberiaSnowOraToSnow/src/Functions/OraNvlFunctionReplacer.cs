/*
 * Rewrites a two-argument NVL call so that both arguments share a type. It resolves each
 * argument's type through OraTypeSolver using the context's symbol resolver, then picks a target
 * type. When a target type is chosen, only the second argument is wrapped in an explicit cast
 * before the call is copied.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraNvlFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
{
    protected override object SelectionKey => OraKeywords.OraNvlFunctionName;

    private const int NvlTotalParams = 2;


    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        return node.ArgumentList.Arguments.Count == NvlTotalParams;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var firstArgument = node.ArgumentList.Arguments[0];
        var secondArgument = node.ArgumentList.Arguments[1];
        var firstType = OraTypeSolver.Instance.GetType(firstArgument, key =>
        {
            var symbol = ctx.SymbolResolver.GetSymbol(key);
            return symbol;
        });
        var secondType = OraTypeSolver.Instance.GetType(secondArgument, key =>
        {
            var symbol = ctx.SymbolResolver.GetSymbol(key);
            return symbol;
        });

        var newArgumentsList = node.ArgumentList;
        var targetTypeCast = GetTargetTypeCast(firstType, secondType);
        if (targetTypeCast is not null)
        {
            newArgumentsList = GetNewArgumentList(firstArgument, secondArgument, targetTypeCast);
        }

        // When no cast is chosen, the original argument list is reused for the copy.
        return node.Copy(null, newArgumentsList, ctx);
    }

    /// <summary>
    /// The rules are tried in order: two numeric types need no cast; a numeric first argument casts
    /// the second to string; DATE with TIMESTAMP or an unknown type casts to DATE; TIMESTAMP with
    /// DATE casts to TIMESTAMP; an unknown second type casts to string; anything else gets no cast.
    /// For NVL(num_col, 'n/a'), the second argument becomes a string cast.
    /// </summary>
    private static SqlDataType? GetTargetTypeCast(ISqlSymbolType? firstType, ISqlSymbolType? secondType) =>
        ((SqlType?)firstType?.Value, (SqlType?)secondType?.Value) switch
        {
            (SqlType first, SqlType second) when first.IsNumericType() && second.IsNumericType() => null,
            (SqlType first, _) when first.IsNumericType() => Sf.StringType(),
            (SqlType.Date, SqlType.Timestamp or null) => Sql.DateTimeType(Sql.Date()),
            (SqlType.Timestamp, SqlType.Date) => Sql.DateTimeType(Sql.Timestamp()),
            (_, null) => Sf.StringType(),
            _ => null
        };

    private static SqlArgumentList GetNewArgumentList(
        SqlArgumentBase firstArgument, SqlArgumentBase secondArgument, SqlDataType targetTypeCast)
    {
        var newArgumentList = new List<SqlArgumentBase>();
        newArgumentList.Add(firstArgument);
        // A binary operation is parenthesized first, so the cast is written around the whole
        // operation, as in (a + b), and not next to one of its operands.
        var secondArg = Sql.ExplicitCast(ParenthesizeBinaryOperation(secondArgument), targetTypeCast);
        newArgumentList.Add(Sql.Argument(secondArg));
        return Sql.ArgumentList(newArgumentList);
    }

    private static SqlExpr ParenthesizeBinaryOperation(SqlArgumentBase argument)
    {
        var expr = argument.ToRegularArgument()?.Expr;
        if (expr is SqlBinaryOperation)
        {
            return Sql.ParenthesizedExpr(new List<SqlExpr> { expr });
        }

        return argument;
    }
}
