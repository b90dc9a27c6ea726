/*
 * Walks a statement list looking for a TRY/CATCH with a non-empty catch block, followed at once by
 * RETURN or SET whose value uses @@ERROR. That value may contain only literals, at-names,
 * single-element parentheses and calculation operations. It then marks each @@ERROR read through
 * ctx.ItemInstance as provably zero when every catch statement is a NULL assignment or a literal
 * PRINT. Failing that, inside a procedure, it marks each read as zero after a returning catch when
 * the catch ends in RETURN. Unwrap strips terminator wrappers before each type test; the tree
 * itself is only decorated, never changed.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Finds reads of @@ERROR that directly follow a TRY/CATCH statement and can be treated as zero.
/// </summary>
public static class TSqlErrorAfterTryCatchUtils
{
    /// <summary>
    /// Marks the @@ERROR reads in the statement that follows a TRY/CATCH when its catch block
    /// cannot fail, or, inside a procedure, when its catch block always returns.
    /// </summary>
    public static void MarkStatementSequence(
        IReadOnlyList<ICompound> statements,
        TSqlPreProcessContext ctx)
    {
        // The last statement is never taken as a TRY/CATCH, so a list of fewer than two statements
        // marks nothing.
        for (var index = 0; index + 1 < statements.Count; index++)
        {
            if (Unwrap(statements[index]) is not TSqlTryCatchStatement tryCatch
                || tryCatch.CatchStatement.Count == 0)
            {
                continue;
            }
            // Only the very next statement is examined, and only a RETURN with a value or a SET
            // with an expression.
            if (GetLeadingExpression(Unwrap(statements[index + 1])) is not { } leadingExpression)
            {
                continue;
            }

            var errorReferences = new List<TSqlAtNameExpr>();
            // For example, SET @x = @@ERROR + 1 collects one reference, while a CASE anywhere in
            // the value makes collection fail and the pair is skipped.
            if (!TryCollectErrorReferences(leadingExpression, errorReferences) || errorReferences.Count == 0)
            {
                continue;
            }

            // The cannot-fail check goes first, and the returning check runs only when it fails,
            // so each reference gets at most one mark.
            if (CatchCannotFail(tryCatch))
            {
                foreach (var errorReference in errorReferences)
                {
                    TSqlDecorations.MarkErrorProvablyZero(errorReference, ctx.ItemInstance);
                }
            }
            else if (ctx.IsInsideProcedure && CatchAlwaysReturns(tryCatch))
            {
                foreach (var errorReference in errorReferences)
                {
                    TSqlDecorations.MarkErrorZeroAfterReturningCatch(errorReference, ctx.ItemInstance);
                }
            }
        }
    }

    /// <summary>
    /// A catch block that contains a GOTO is not followed. Otherwise it always returns when its
    /// last statement is a RETURN, or a BEGIN/END block whose last statement does so in turn.
    /// </summary>
    private static bool CatchAlwaysReturns(TSqlTryCatchStatement tryCatch)
    {
        foreach (ICompound statement in tryCatch.CatchStatement)
        {
            // A GOTO anywhere in the catch, nested ones included, or a null statement makes the
            // result false.
            if (statement is null || statement is SqlGoto || statement.Descendants().OfType<SqlGoto>().Any())
            {
                return false;
            }
        }

        // Follows the last statement down through blocks: BEGIN BEGIN RETURN END END succeeds, and
        // any other final statement kind ends the walk with false.
        object? current = tryCatch.CatchStatement[^1];
        while (current is ICompound compound)
        {
            ICompound? inner = Unwrap(compound);
            if (inner is SqlReturnStatement)
            {
                return true;
            }
            if (inner is not SqlCompoundStat block)
            {
                break;
            }
            var blockStatements = block.GetStatements();
            // An empty block ends the walk with false.
            if (blockStatements is not { Count: > 0 })
            {
                break;
            }
            current = blockStatements[^1];
        }

        return false;
    }

    private static bool CatchCannotFail(TSqlTryCatchStatement tryCatch)
    {
        foreach (ICompound statement in tryCatch.CatchStatement)
        {
            if (statement is null)
            {
                return false;
            }
            var inner = Unwrap(statement);
            // Accepts SET @v = NULL with a plain or absent operator; a compound operator such as
            // += is rejected.
            var assignsNull = inner is TSqlSetLocalVariableStatement assignment
                && (!assignment.Operator.HasValue || assignment.Operator.Value.Kind == Operator.Assignment)
                && assignment.Expr.HasValue
                && ExpressionUtils.IsUntypedNullLiteral(assignment.Expr.Value);
            // Every catch statement must pass, for example PRINT 'x' followed by SET @e = NULL,
            // while PRINT @msg fails.
            if (!assignsNull && inner is not TSqlPrint { StringExpression: SqlLiteralExpr })
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A RETURN without a value gives null, so the pair is skipped.
    /// </summary>
    private static SqlExpr? GetLeadingExpression(ICompound statement) =>
        statement is SqlReturnStatement { ReturnValue.HasValue: true, ReturnValue.Value: SqlExpr returnValue }
            ? returnValue
            : statement is TSqlSetLocalVariableStatement { Expr.HasValue: true, Expr.Value: var setValue }
                ? setValue
                : null;

    private static bool TryCollectErrorReferences(SqlExpr expr, List<TSqlAtNameExpr> references)
    {
        switch (expr)
        {
            case TSqlAtNameExpr atName:
                if (TSqlToSSAtNameBinding.IsError(atName))
                {
                    references.Add(atName);
                }
                // At-names that are not @@ERROR are accepted but not collected, so @@ERROR +
                // @offset yields true with one reference.
                return true;
            case SqlLiteralExpr:
                return true;
            case SqlParenthesizedExpr { Expr.Count: 1 } parenthesizedExpr:
                return TryCollectErrorReferences(parenthesizedExpr.Expr.First, references);
            case SqlCalculationOperation calculation:
                return TryCollectErrorReferences(calculation.Left, references)
                    && TryCollectErrorReferences(calculation.Right, references);
            default:
                // comparisons, calls, CASE, subqueries: not a value that only reads @@ERROR
                return false;
        }
    }

    internal static ICompound Unwrap(ICompound statement)
    {
        ICompound current = statement;
        while (true)
        {
            ICompound? inner = current switch
            {
                ISqlStatementWithTermination withTermination => withTermination.GetStatement(),
                global::SnowFlake.Common.Script.Ast.IScriptStatWithTermination withTermination => withTermination.GetStat(),
                _ => null,
            };
            // The ReferenceEquals test stops the loop when a wrapper returns itself as its inner
            // statement.
            if (inner is null || ReferenceEquals(inner, current))
            {
                return current;
            }
            current = inner;
        }
    }
}
