/*
 * Translates a T12 script binary comparison into a Snowflake SQL comparison builder. Transform
 * first offers the node to TryTransformMappedErrorCode. That method handles a status-code keyword
 * compared with an integer literal by emitting a status-object SQLCODE access against the mapped
 * Snowflake code. Otherwise both operands go into the left and right slots of a generic
 * comparison. TryBuildBinarySlots is the shared step that adds the comparison builder to the
 * target and returns its operand slots.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Script.Ast;
using Operator = Miberia.T12Data.Script.Ast.Operator;
using Keyword = Miberia.T12Data.Script.Ast.Keyword;

namespace Miberia.Snow.T12ToSnow;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSBinaryOperationTransformer :
    TdBaseTransformAstDelegate<TdsBinaryOperation, T12ScriptsToSnowTransformerContext>
{
    protected override void Transform(TdsBinaryOperation node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        // When the mapped path succeeds, the target already holds the complete comparison, so
        // continuing would add a second one.
        if (TryTransformMappedErrorCode(node, target, ctx))
        {
            return;
        }

        SqlExpr literal = Sql.LiteralExpr("Value");

        // Any operator other than the six comparisons leaves the target empty and the operands
        // untranslated.
        if (!TryBuildBinarySlots(node.Operator.Kind, target, out var leftSlot, out var rightSlot))
        {
            return;
        }

        // Both operands receive the same literal expression. Each operand must go to its own side
        // so the comparison keeps its direction.
        node.Left.SetTarget(leftSlot, literal, ctx);
        node.Right.SetTarget(rightSlot, literal, ctx);
    }

    private bool TryTransformMappedErrorCode(
        TdsBinaryOperation node,
        IBuilderSlot target,
        T12ScriptsToSnowTransformerContext ctx)
    {
        // Without this flag the error-code mapping is skipped entirely and the generic path in
        // Transform handles the node.
        if (!ctx.IsSupportedScriptToSnow)
        {
            return false;
        }

        bool statusCodeOnLeft;
        TdsLiteralExpr literal;

        // The keyword-on-left form is checked first, and the mirrored form only when it fails. Any
        // other pair, such as two keywords or a keyword against a column, returns false.
        if(node.Left is TdsStatusCodeKeyWord leftKw && IsErrorCodeKind(leftKw, ctx) && node.Right is TdsLiteralExpr literalRight)
        {
            literal = literalRight;
            statusCodeOnLeft = true;
        }
        else if (node.Right is TdsStatusCodeKeyWord rightKw && IsErrorCodeKind(rightKw, ctx) && node.Left is TdsLiteralExpr literalLeft)
        {
            literal = literalLeft;
            statusCodeOnLeft = false;
        }
        else
        {
            return false;
        }

        // Literal text that is not an integer, such as a quoted string, cannot be mapped, so the
        // generic path takes over.
        if (!int.TryParse(literal.Literal.Text, out var sourceCode))
        {
            return false;
        }

        if (!TdsErrorCodeMapping.TryGetSnowflakeCode(sourceCode, out var mappedCode))
        {
            return false;
        }

        // Slots are built only after parsing and mapping succeed. Every earlier false return
        // therefore leaves the target untouched for the fallback in Transform.
        if (!TryBuildBinarySlots(node.Operator.Kind, target, out var leftSlot, out var rightSlot))
        {
            return false;
        }

        var statusCode = TdsStatusObjectHelper.BuildStatusObjectArrayAccess(ctx, "SQLCODE");
        var mappedLiteral = Sql.SignedNumericLiteral(mappedCode);

        // Operand order is preserved. For ERRORCODE = n the status access goes left and the mapped
        // number right; for n = ERRORCODE the two are swapped.
        if (statusCodeOnLeft)
        {
            leftSlot.Add(statusCode);
            rightSlot.Add(mappedLiteral);
        }
        else
        {
            leftSlot.Add(mappedLiteral);
            rightSlot.Add(statusCode);
        }

        return true;
    }

    private static bool TryBuildBinarySlots(Operator opKind, IBuilderSlot target,
        out IBuilderSlot<SqlExpr>? leftSlot, out IBuilderSlot<SqlExpr>? rightSlot)
    {
        // Each supported operator adds its own builder to target, so this must run at most once
        // per node.
        switch (opKind)
        {
            case Operator.Equals:
            {
                var builder = target.AddBuilderForSqlExpr(SqlEql.Factory);
                leftSlot = builder.GetLeftSlot();
                rightSlot = builder.GetRightSlot();
                return true;
            }
            case Operator.NonEquals:
            {
                var builder = target.AddBuilderForSqlExpr(SqlNotEq.Factory);
                leftSlot = builder.GetLeftSlot();
                rightSlot = builder.GetRightSlot();
                return true;
            }
            case Operator.LessThan:
            {
                var builder = target.AddBuilderForSqlExpr(SqlLt.Factory);
                leftSlot = builder.GetLeftSlot();
                rightSlot = builder.GetRightSlot();
                return true;
            }
            case Operator.LtEquals:
            {
                var builder = target.AddBuilderForSqlExpr(SqlLtEq.Factory);
                leftSlot = builder.GetLeftSlot();
                rightSlot = builder.GetRightSlot();
                return true;
            }
            case Operator.GreaterThan:
            {
                var builder = target.AddBuilderForSqlExpr(SqlGt.Factory);
                leftSlot = builder.GetLeftSlot();
                rightSlot = builder.GetRightSlot();
                return true;
            }
            case Operator.GtEquals:
            {
                var builder = target.AddBuilderForSqlExpr(SqlGtEq.Factory);
                leftSlot = builder.GetLeftSlot();
                rightSlot = builder.GetRightSlot();
                return true;
            }
            default:
                // Both slots are null on a false result, and every caller returns before using
                // them.
                leftSlot = null;
                rightSlot = null;
                return false;
        }
    }
    private static bool IsErrorCodeKind(TdsStatusCodeKeyWord kw, T12ScriptsToSnowTransformerContext ctx)
    {
        // ERRORCODE always counts as an error code. WARNINGCODE counts only when the keyword
        // carries the treat-as-error decoration for the current item instance.
        return kw.Keyword.Kind == Keyword.ErrorCode
            || (kw.Keyword.Kind == Keyword.WarningCode && TdDecorations.IsTreatAsErrorCode(kw, ctx.ItemInstance));
    }
}
