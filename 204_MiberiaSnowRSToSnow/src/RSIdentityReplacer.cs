/*
 * Replaces a DEFAULT column constraint whose value is an IDENTITY or DEFAULT_IDENTITY call with an
 * identity column option using ORDER. The name match removes quotes and upper-cases the name. The
 * option's start value is the text between the first pair of single quotes in the call's third
 * argument. That argument is reached after unwrapping casts, parentheses and bare names through
 * GetLiteral. If no quoted text is found, the start value is an empty identifier.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow;

[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSIdentityReplacer: SingleReplaceAstDelegate<SqlColumnConstraint, ISqlColumnDefinitionOption, RSToSnowContext>
{
    protected override bool IsApplicable(SqlColumnConstraint node, RSToSnowContext ctx) => IsDefaultColumnConstraintWithIdentityOption(node);

    protected override ISqlColumnDefinitionOption NewNode(SqlColumnConstraint node, RSToSnowContext ctx)
    {
        return EmitIdentityColumnOption(node);
    }

    private static SqlIdentityColumnOption EmitIdentityColumnOption(SqlColumnConstraint node)
    {
        // These casts are safe only because IsApplicable already matched this shape, but the call
        // must still have at least three arguments.
        var startLiteral = GetIdentityParameters(((SqlFunctionExpr)((SqlDefaultOptionExpression)((SqlDefaultColumnConstraint)node).DefaultClause.DefaultOption.Value!).ValueExpression).ArgumentList.Arguments[2]);
        var identitySpec = Sql.ParenthesizedExpr(new List<SqlExpr> { Sql.SingleNameExpr(Sql.Ident(startLiteral)) });
        return Sf.IdentityColumnOption(identitySpec, Sql.Order());
    }
    
    private static string GetIdentityParameters(SqlArgumentBase argumentBase)
    {
        // Arguments that are not plain SqlArgument nodes yield an empty start value.
        if (argumentBase is not SqlArgument argument) return string.Empty;

        var literal = GetLiteral(argument.Expr);
        // Example: a literal text of '5' matches, and group 1 gives 5.
        const string pattern = @"'([^']*)'";
        var match = Regex.Match(literal, pattern);
        
        return !match.Success ? string.Empty : match.Groups[1].Value;
    }

    private static string GetLiteral(SqlExpr expr)
    {
        return expr switch
        {
            SqlExplicitCast sqlExpr => GetLiteral(sqlExpr.Expr),
            SqlParenthesizedExpr sqlExpr => GetLiteral(sqlExpr.Expr.First),
            SqlSingleNameExpr sqlExpr => GetLiteral(GetLiteralFromString(sqlExpr)),
            SqlLiteralExpr sqlExpr => sqlExpr.Literal.Text,
            _ => string.Empty
        };
    }

    private static SqlExpr GetLiteralFromString(SqlSingleNameExpr singleNameExpr)
    {
        return Sql.LiteralExpr(LiteralEmitterUtils.RemoveQuotes(singleNameExpr.Name.Text));
    }

    private static bool IsDefaultColumnConstraintWithIdentityOption(object node)
    {
        return
            node is SqlDefaultColumnConstraint {DefaultClause.DefaultOption: {HasValue: true} defaultOption} &&
            IsDefaultOptionExpressionWithIdentityOption(defaultOption.Value);
    }

    private static bool IsDefaultOptionExpressionWithIdentityOption(SqlDefaultOption defaultOption)
    {
        return
            defaultOption is SqlDefaultOptionExpression {ValueExpression: SqlFunctionExpr {Name: SqlSingleNameExpr sqlSingleNameExpr}} &&
            IsIdentityColumnOption(LiteralEmitterUtils.RemoveQuotes(sqlSingleNameExpr.Name.Text).ToUpper());
    }
    
    private static bool IsIdentityColumnOption(string name)
    {
       return name switch
       {
           "IDENTITY" => true,
           "DEFAULT_IDENTITY" => true,
           _ => false
       };
   }
}
