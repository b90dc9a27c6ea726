/*
 * Adjusts REPLACE calls so that a NULL or possibly NULL replacement string is handled. Before the
 * base hook runs, literals written as '' in the search and replacement positions get the
 * avoid-convert-to-NULL flag. NewNode then drops a NULL replacement or wraps a non-literal one in
 * COALESCE, and leaves literals and other argument shapes unchanged.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraReplaceFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
{
    private const string ReplaceKeyword = "REPLACE";

    private const string DoubleSingleQuote = "''";

    protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
    {
        // The match is by name alone, ignoring case, with no arity check. BeforeChildren and
        // NewNode handle short argument lists themselves.
        return FunctionArgumentUtils.GetFunctionName(node).Equals(ReplaceKeyword, StringComparison.OrdinalIgnoreCase);
    }

    protected override void BeforeChildren(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments;

        // Positions 1 and 2 are read only when present, so REPLACE(s) or REPLACE(s, 'a') pass null
        // for the missing ones, and ValidateArgument ignores null.
        SqlArgumentBase searchForArgument = arguments.Count > 1 ? arguments[1] : null;
        ValidateArgument(searchForArgument, ctx);

        SqlArgumentBase newArgument = arguments.Count > 2 ? arguments[2] : null;
        ValidateArgument(newArgument, ctx);

        base.BeforeChildren(node, ctx);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
    {
        var arguments = node.ArgumentList.Arguments.ToList();

        // Verify if the replacement string exists
        if (arguments.Count != 3 || arguments[2] is not SqlArgument { Expr: var replacementString })
        {
            return node;
        }

        // If the replacement string is null, remove it
        if (replacementString.IsNullExpression())
        {
            // REPLACE(s, 'a', NULL) becomes the two-argument REPLACE(s, 'a').
            arguments.RemoveAt(2);
        }
        else
        {
            // A non-null literal replacement is returned as it is.
            if (replacementString is ISqlLiteral)
            {
                return node;
            }

            // If the replacement string is not a literal, then COALESCE it
            arguments[2] = Sql.Argument(
                Sql.FunctionExpr(
                    Sql.SingleNameExpr((SqlIdent)"COALESCE"),
                    Sql.ArgumentList(
                    Sql.Argument(replacementString),
                    Sql.Argument(Sql.LiteralExpr((SqlLiteral)string.Empty)))));
        }

        // A new node is built from the original name node and the edited arguments, with commas
        // between them.
        return Sql.FunctionExpr(node.Name, Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(arguments)));
    }

    private void ValidateArgument(SqlArgumentBase argument, OraToSnowContext ctx)
    {
        // The text must equal two single quotes exactly, so only the literal '' as written is
        // flagged. A null argument fails the pattern and is skipped.
        if (argument is SqlArgument { Expr: SqlLiteralExpr literal } && literal.Literal.Text.Equals(DoubleSingleQuote))
        {
            // Add the Avoid convert to NULL indicator of the translation of '' array.
            OraDecorations.SetAvoidConvertToNull(literal, ctx.ItemInstance, true);
        }
    }
}
