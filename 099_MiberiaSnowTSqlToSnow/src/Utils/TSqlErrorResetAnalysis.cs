// No file of the tree held this analysis; it is written from its caller (PreProcessRules/TSqlErrorResetReadPreprocess).
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Operator = Miberia.Transact.Sql.Ast.Operator;

namespace Miberia.Snow.TSqlToSnow.Utils;

/// <summary>
/// Tells what a read of @@ERROR holds (PreProcessRules/TSqlErrorResetReadPreprocess marks it so). Every
/// statement resets @@ERROR, so a read in a statement of a statement list reports the statement just before it
/// in that list; a read in the first statement of a list, or after a block, a branch, a loop, a label or a jump,
/// is not judged.
/// </summary>
public static class TSqlErrorResetAnalysis
{
    /// <summary>
    /// The statement before cannot raise: an '=' assignment of a literal or NULL, or a PRINT of a literal
    /// (the test TSqlErrorAfterTryCatchUtils applies to a CATCH block), so the read is 0.
    /// </summary>
    public static bool IsProvablyZero(TSqlAtNameExpr node, TSqlPreProcessContext ctx)
        => TryGetReadingStatement(node, ctx, out _, out var previous)
           && CannotRaise(TSqlErrorAfterTryCatchUtils.Unwrap(previous));

    /// <summary>
    /// The read is the whole value assigned to a variable (SET @e = @@ERROR, SELECT @e = @@ERROR) right after a
    /// statement that leaves 0 unless it raised an error.
    /// </summary>
    public static bool IsPassedZeroUnlessRaised(TSqlAtNameExpr node, TSqlPreProcessContext ctx)
        => TryGetReadingStatement(node, ctx, out var statement, out var previous)
           && ResetsUnlessRaised(TSqlErrorAfterTryCatchUtils.Unwrap(previous))
           && IsAssignedValue(TSqlErrorAfterTryCatchUtils.Unwrap(statement), node);

    /// <summary>
    /// The read lies in the TRY part of a TRY/CATCH (not in its CATCH): an error raised there leaves the TRY
    /// for the CATCH, so the read is never reached after one.
    /// </summary>
    public static bool IsInsideTry(TSqlAtNameExpr node, TSqlPreProcessContext ctx)
    {
        IAst child = node;
        foreach (var parent in ctx.GetParents())
        {
            if (ReferenceEquals(parent, child))
            {
                continue;
            }

            if (parent is TSqlTryCatchStatement tryCatch)
            {
                return tryCatch.TryStatement.Any(statement => ReferenceEquals(statement, child));
            }

            // A routine body ends the search: a TRY around the routine does not catch for its body.
            if (parent is TSqlRoutineBody)
            {
                return false;
            }

            child = parent;
        }

        return false;
    }

    /// <summary>
    /// The read is the value of a RETURN (RETURN @@ERROR) right after a statement that leaves 0 unless it
    /// raised an error.
    /// </summary>
    public static bool IsReturnedZeroUnlessRaised(TSqlAtNameExpr node, TSqlPreProcessContext ctx)
        => TryGetReadingStatement(node, ctx, out var statement, out var previous)
           && ResetsUnlessRaised(TSqlErrorAfterTryCatchUtils.Unwrap(previous))
           && TSqlErrorAfterTryCatchUtils.Unwrap(statement) is SqlReturnStatement { ReturnValue.HasValue: true } returnStatement
           && ReferenceEquals(TSqlSessionOptionRewriteAdmission.Unparenthesize((returnStatement.ReturnValue.Value as SqlExpr)!), node);

    /// <summary>
    /// Finds the statement of a statement list that holds the read, and the one before it in that list.
    /// </summary>
    private static bool TryGetReadingStatement(TSqlAtNameExpr node, TSqlPreProcessContext ctx,
        out ICompound statement, out ICompound previous)
    {
        statement = null!;
        previous = null!;
        IAst child = node;
        foreach (var parent in ctx.GetParents())
        {
            if (ReferenceEquals(parent, child))
            {
                continue;
            }

            if (TryGetStatements(parent, child, out var statements))
            {
                var index = statements.FindIndex(element => ReferenceEquals(element, child));
                if (index <= 0)
                {
                    return false;
                }

                statement = statements[index];
                previous = statements[index - 1];
                return true;
            }

            child = parent;
        }

        return false;
    }

    private static bool TryGetStatements(IAst node, IAst child, out List<ICompound> statements)
    {
        if (node is TSqlTryCatchStatement tryCatch)
        {
            // Both parts are lists of their own; a read in either is judged within its part (the first
            // statement of the CATCH does not follow the last of the TRY).
            var inTry = tryCatch.TryStatement.Any(statement => ReferenceEquals(statement, child));
            statements = (inTry ? tryCatch.TryStatement : tryCatch.CatchStatement).OfType<ICompound>().ToList();
            return true;
        }

        var found = TSqlSetRowcountUtils.TryGetStatements(node, out var list);
        statements = list.ToList();
        return found;
    }

    /// <summary>
    /// A statement that either completes, leaving @@ERROR 0, or raises: not a block, branch, loop, TRY/CATCH,
    /// label, jump, RETURN or declaration, whose last statement run is not known from here.
    /// </summary>
    private static bool ResetsUnlessRaised(ICompound statement)
        => statement is SqlStat
           && statement is not (ISqlControlOfFlowStatement or ISqlStatementBlock or SqlBaseLabeledStat
               or SqlGoto or SqlReturnStatement or SqlDeclareStatement);

    private static bool CannotRaise(ICompound statement)
    {
        var assignsLiteral = statement is TSqlSetLocalVariableStatement assignment
            && (!assignment.Operator.HasValue || assignment.Operator.Value.Kind == Operator.Assignment)
            && assignment.Expr.HasValue
            && assignment.Expr.Value is SqlLiteralExpr;
        return assignsLiteral || statement is TSqlPrint { StringExpression: SqlLiteralExpr };
    }

    /// <summary>
    /// SET @e = @@ERROR, or a SELECT whose every column assigns a variable and one assigns the read.
    /// </summary>
    private static bool IsAssignedValue(ICompound statement, TSqlAtNameExpr node)
    {
        if (statement is TSqlSetLocalVariableStatement assignment)
        {
            return (!assignment.Operator.HasValue || assignment.Operator.Value.Kind == Operator.Assignment)
                   && assignment.Expr.HasValue
                   && ReferenceEquals(TSqlSessionOptionRewriteAdmission.Unparenthesize(assignment.Expr.Value!), node);
        }

        return statement.Descendants().OfType<SqlSelectBody>().FirstOrDefault() is { FromClause: null } body
               && body.Columns.Any(column => column is TSqlLocalVariableAssignExpression { Expression: var value }
                   && ReferenceEquals(TSqlSessionOptionRewriteAdmission.Unparenthesize(value), node));
    }
}
