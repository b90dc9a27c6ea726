/*
 * Rewrites a three-argument TEXT_TO_NUMERIC_ALT call into TRY_TO_NUMBER(value, precision, scale),
 * but only when precision and scale fold to constant integers and the call resolves to the
 * built-in function rather than a cross-schema user-defined one. IsApplicable and NewNode share
 * TryReadPremise. NewNode reads the premise from the context's original node when there is one,
 * while it builds the output from the current node's arguments. If that second check fails, the
 * node is returned unchanged with a not-supported EWI. A successful rewrite also drops DUAL from
 * the missing-object decorations and flags an empty text literal.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Replaces the three-argument "TEXT_TO_NUMERIC_ALT(value, precision, scale)" call with
/// TRY_TO_NUMBER, preserving the constant precision and scale.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSTextToNumericAltFunctionReplacer
    : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, RSToSnowContext>
{
    private const int ArgumentCount = 3;

    protected override object SelectionKey => "TEXT_TO_NUMERIC_ALT";

    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
    {
        // Only the yes/no outcome matters here, so the folded precision and scale are discarded.
        return TryReadPremise(node, context, out _, out _);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        // Falls back to the current node when the context's original node is not a function call.
        SqlFunctionExpr source = ctx.OriginalNode as SqlFunctionExpr ?? node;
        if (!TryReadPremise(source, ctx, out int precision, out int scale))
        {
            // When the premise fails on the source call, the node is left as is and decorated with
            // the function's name instead of being rewritten.
            EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                Issues.IssueName.NotSupportedFunctionOrSyntax,
                CommentPos.Left,
                FunctionArgumentUtils.GetFunctionName(node));
            return node;
        }

        DropDualFromMissingObjects(source, ctx);
        // The empty check uses the current node's first argument, but the EWI goes on the source
        // node; for example, '' or '   ' both count as empty.
        if (IsEmptyStringLiteral(node.ArgumentList.Arguments[0]))
            EwiProcessor.AddEwiDecoration(source, ctx, Issues.IssueName.TextToNumericEmptyTextZero, CommentPos.Left);
        // Precision and scale are re-emitted as plain literals of the folded values, so an
        // argument written as 10+2 becomes 12.
        return node.Copy(Sql.SingleNameExpr("TRY_TO_NUMBER"), Sql.ArgumentList(new List<SqlArgumentBase>
        {
            TypedNumericTextArgument(node.ArgumentList.Arguments[0]),
            Sql.Argument(Sql.SignedNumericLiteral(precision)),
            Sql.Argument(Sql.SignedNumericLiteral(scale)),
        }), ctx);
    }

    private static bool TryReadPremise(
        SqlFunctionExpr node,
        RSToSnowContext context,
        out int precision,
        out int scale)
    {
        // The out parameters must be assigned before any return. They are reset again on failure
        // because the short-circuit may already have written precision when scale fails to fold.
        precision = scale = 0;
        // Checked in order: not null, node name equal to the function name ignoring case and
        // doubled quotes, exactly three arguments, a catalog function, then precision and scale
        // both folding.
        if (node is null ||
            !LiteralEmitterUtils.RemoveMultipleQuotes(node.GetNodeName())
                .Equals(LiteralEmitterUtils.RemoveMultipleQuotes(FunctionArgumentUtils.GetFunctionName(node)), StringComparison.OrdinalIgnoreCase) ||
            node.ArgumentList.Arguments.Count != ArgumentCount ||
            !IsCatalogFunction(node, context) ||
            !TryGetIntegerArgument(node.ArgumentList.Arguments[1], out precision) ||
            !TryGetIntegerArgument(node.ArgumentList.Arguments[2], out scale))
        {
            precision = scale = 0;
            return false;
        }

        return true;
    }

    private static bool IsCatalogFunction(SqlFunctionExpr node, RSToSnowContext context)
    {
        // A call that does not resolve to a user-defined function is treated as the built-in one.
        if (!context.TypeSolver.IsUserDefinedFunction(
            node, key => context.SymbolResolver.GetSymbol(key), out _))
            return true;

        // A resolved user-defined function still counts as catalog unless the resolver is the RS
        // one and reports a cross-schema user-defined function for this call.
        return context.SymbolResolver is not Miberia.RS.SymbolTable.Interfaces.IRSSymbolResolver resolver ||
               !resolver.HasCrossSchemaUserDefinedFunction(node);
    }

    /// <summary>
    /// Casts an untyped NULL literal text argument to VARCHAR.
    /// </summary>
    private static SqlArgumentBase TypedNumericTextArgument(SqlArgumentBase argument)
    {
        // Only an untyped NULL is wrapped; for example, TEXT_TO_NUMERIC_ALT(NULL, 10, 2) becomes
        // TRY_TO_NUMBER(CAST(NULL AS VARCHAR), 10, 2), with no length given.
        if (argument is SqlArgument { Expr: var expression } &&
            ExpressionUtils.IsUntypedNullLiteral(expression))
        {
            return Sql.Argument(Sql.CastSpecification(
                Sql.CastOperand(expression),
                Sql.CastTargetType(
                    Sql.SimpleDataType(
                        Sql.TypeAliasKeyword(SqlTypeAlias.Varchar),
                        null))));
        }

        return argument;
    }

    private static bool IsEmptyStringLiteral(SqlArgumentBase argument)
    {
        // Any argument that is not a literal expression never counts as empty.
        if (argument is not SqlArgument { Expr: SqlLiteralExpr literalExpr })
            return false;
        return LiteralEmitterUtils.RemoveQuotes(literalExpr.Literal.Text).Trim().Length == 0;
    }

    /// <summary>
    /// Drops the DUAL reference from the recorded missing objects of the call and its
    /// enclosing expressions.
    /// </summary>
    private static void DropDualFromMissingObjects(SqlFunctionExpr source, RSToSnowContext ctx)
    {
        void DropFrom(Zenletia.Common.AST.ICompound compound)
        {
            // GetMissingObjects may yield null, in which case nothing is removed; names are
            // compared with surrounding double quotes trimmed and case ignored.
            Decorations
                .GetMissingObjects(compound, ctx.ItemInstance)
                ?.RemoveWhere(name => name.Trim('"').Equals("DUAL", StringComparison.OrdinalIgnoreCase));
        }

        DropFrom(source);
        // Enclosing expressions are cleaned too, since missing objects may be recorded on them
        // rather than on the call itself.
        foreach (var parent in ctx.GetParents())
            DropFrom(parent);
    }

    private static bool TryGetIntegerArgument(SqlArgumentBase argument, out int value)
    {
        value = 0;
        return argument is SqlArgument { Expr: var expression } && TryGetInteger(expression, out value);
    }

    private static bool TryGetInteger(SqlExpr expression, out int value)
    {
        // Parses with the invariant culture, so a literal outside the int range, such as
        // 3000000000, fails to fold.
        if (expression is SqlSignedNumericLiteral { Literal.Text: { } literal })
            return int.TryParse(literal, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value);

        if (expression is SqlNegate negate && TryGetInteger(negate.Expr, out int operand))
        {
            try
            {
                // Checked because negating int.MinValue, reachable through folded arithmetic such
                // as -2147483647 - 1, would overflow.
                value = checked(0 - operand);
                return true;
            }
            catch (OverflowException)
            {
                value = 0;
                return false;
            }
        }

        // Anything other than a literal, a negation or a binary operation of foldable operands,
        // such as a column reference, is not constant.
        if (expression is not SqlBinaryOperation arithmetic || !TryGetInteger(arithmetic.Left, out int left) || !TryGetInteger(arithmetic.Right, out int right))
        {
            value = 0;
            return false;
        }

        try
        {
            // Division folds only when exact: 20/4 gives 5, but 7/2 falls to the default arm and
            // is rejected below.
            value = arithmetic switch
            {
                SqlPlus => checked(left + right),
                SqlMinus => checked(left - right),
                SqlMult => checked(left * right),
                SqlDiv when right != 0 && left % right == 0 => left / right,
                _ => 0,
            };
        }
        catch (OverflowException)
        {
            value = 0;
            return false;
        }

        // Repeats the accepted-operator test so that other binary operators and inexact or zero
        // divisions return false with value 0.
        return arithmetic is SqlPlus or SqlMinus or SqlMult || arithmetic is SqlDiv && right != 0 && left % right == 0;
    }
}
