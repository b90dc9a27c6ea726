using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Decides where a TSQL local variable initializer belongs on the Snowflake side.
/// </summary>
public static class TSqlDeclareInitializerPlacement
{
    /// <summary>
    /// Returns true when the declaration's initializer must run where it is declared rather than
    /// with the routine's leading declarations. A declaration without an initializer always returns
    /// false.
    /// </summary>
    public static bool RunsInPlace(
        TSqlLocalVariableDeclare declaration,
        ArrayList<Compound>.Array parents)
    {
        SqlExpr? initializer = InitializerOf(declaration);
        if (initializer is null)
        {
            return false;
        }

        // Reference equality keeps AST nodes that compare equal by value from being confused with
        // the actual ancestors.
        HashSet<Compound> ancestors = new(ReferenceEqualityComparer.Instance);
        TSqlRoutineBody? enclosingRoutine = null;
        bool insideLoop = false;
        foreach (Compound parent in parents)
        {
            ancestors.Add(parent);
            insideLoop |= parent is ISqlLoopStatement;
            if (parent is TSqlRoutineBody routine)
            {
                // The last routine body in the parent chain wins, so a routine nested inside
                // another routine is used as the enclosing one.
                enclosingRoutine = routine;
            }
        }

        // A loop can repeat at run time, so a declaration inside it runs its initializer in place.
        if (insideLoop)
        {
            return true;
        }

        // Literal initializers never need to run in place.
        // Only the leading declaration block of the enclosing routine body can be pulled into place.
        if (enclosingRoutine is null || IsLiteral(initializer))
        {
            return false;
        }

        // A non-literal initializer outside the leading declarations depends on earlier
        // statements, so it runs in place.
        return !IsInLeadingDeclarations(declaration, enclosingRoutine, ancestors);
    }

    /// <summary>
    /// True when the initializer is, or contains, a supported error function call
    /// (<c>ERROR_MESSAGE()</c>). Its value depends on the last error observed at the
    /// point of execution.
    /// </summary>
    public static bool ReadsErrorFunction(SqlExpr? initializer)
    {
        if (initializer is null)
        {
            return false;
        }

        if (initializer is SqlFunctionExpr self && TSqlErrorSupportedFunctionReplacer.IsSupportedErrorFunction(self))
        {
            return true;
        }

        return initializer.Descendants(includeSelf: false)
            .OfType<SqlFunctionExpr>()
            .Any(TSqlErrorSupportedFunctionReplacer.IsSupportedErrorFunction);
    }

    /// <summary>
    /// Marks batch-level declarations whose initializer has to run in place: every declaration
    /// inside a loop, since the loop can run it more than once, and every non-literal initializer
    /// that follows a statement other than a declaration, or follows a positional initializer
    /// (a subquery or an error function call):
    /// <code>DECLARE @max_id INT = (SELECT MAX(id) FROM t), @min_id INT = (SELECT MIN(id) FROM t)</code>.
    /// </summary>
    public static void MarkBatch(TSqlsBatch batch, IDecorable instance)
    {
        // Stays true only while every statement seen so far is a declaration with no positional
        // initializer; once false it never resets for the rest of the batch.
        bool onlyDeclarations = true;
        foreach (IScriptStat statement in batch.Statements)
        {
            // Statements that are not compound SQL statements are skipped and do not clear the
            // flag.
            if (statement is not TSqlsStat { Statement: ICompound declaration })
            {
                continue;
            }

            if (declaration is not SqlDeclareStatement)
            {
                onlyDeclarations = false;
            }

            HashSet<TSqlLocalVariableDeclare> loopDeclarations = LoopDeclarations(declaration);
            foreach (TSqlLocalVariableDeclare variableDeclaration in declaration.DescendentCompounds(includeSelf: false).OfType<TSqlLocalVariableDeclare>())
            {
                SqlExpr? initializer = InitializerOf(variableDeclaration);
                if (initializer is null)
                {
                    continue;
                }

                // Literals can still move while a non-declaration statement precedes them, because
                // their value never depends on execution order.
                if (loopDeclarations.Contains(variableDeclaration) || (!onlyDeclarations && !IsLiteral(initializer)))
                {
                    TSqlDeclareInitializerDecorations.SetInitializerRunsInPlace(variableDeclaration, instance);
                }

                // Checked after marking, so a positional initializer affects only the items after
                // it, not itself.
                if (IsPositionalByShape(initializer))
                {
                    onlyDeclarations = false;
                }
            }
        }
    }

    private static HashSet<TSqlLocalVariableDeclare> LoopDeclarations(ICompound statement)
    {
        HashSet<TSqlLocalVariableDeclare> declarations = new(ReferenceEqualityComparer.Instance);
        // The statement itself is prepended so a loop at the top level of the batch is found too.
        foreach (ICompound loop in statement.DescendentCompounds(includeSelf: false).Prepend(statement).OfType<ISqlLoopStatement>().OfType<ICompound>())
        {
            declarations.UnionWith(loop.DescendentCompounds(includeSelf: false).OfType<TSqlLocalVariableDeclare>());
        }

        return declarations;
    }

    // Walks the routine body's statements up to the one holding the declaration, so a declaration
    // inside a nested block never counts as leading.
    private static bool IsInLeadingDeclarations(
        TSqlLocalVariableDeclare declaration,
        TSqlRoutineBody routineBody,
        HashSet<Compound> ancestors)
    {
        Sequence<ISqlStatement>? statements = TSqlRoutineBodyHelper.GetStatements(routineBody);
        if (statements is null)
        {
            return false;
        }

        foreach (ISqlStatement blockStatement in statements)
        {
            SqlDeclareStatement? blockDeclaration = DeclareStatementOf(blockStatement);
            // Once the statement holding the declaration is reached, it is leading only if it is a
            // declare statement with no positional item before the declaration itself.
            if (blockStatement is Compound compound && ancestors.Contains(compound))
            {
                return blockDeclaration is not null && !HasPositionalItemBefore(blockDeclaration, declaration);
            }

            // Any earlier non-declaration statement, or a declare statement holding a positional
            // item, ends the leading block.
            if (blockDeclaration is null || HasPositionalItemBefore(blockDeclaration, null))
            {
                return false;
            }
        }

        return false;
    }

    private static bool IsPositionalByShape(SqlExpr? initializer)
    {
        return initializer is SqlSubQuery || ReadsErrorFunction(initializer);
    }

    private static SqlDeclareStatement? DeclareStatementOf(ISqlStatement statement)
    {
        if (statement is TSqlStat { Stat: SqlDeclareStatement declaration })
        {
            return declaration;
        }

        return null;
    }

    private static bool HasPositionalItemBefore(SqlDeclareStatement declare, TSqlLocalVariableDeclare? stopAt)
    {
        // A declare statement without a comma list of items has nothing positional.
        if (!declare.Value.HasValue || declare.Value.Value is not SqlDeclarationItemCommaList items)
        {
            return false;
        }

        foreach (ISqlDeclarationItem item in items.List)
        {
            // Stopping at the declaration means only its earlier siblings count; with a null stop
            // every item is checked.
            if (stopAt is not null && ReferenceEquals(item, stopAt))
            {
                return false;
            }

            if (item is TSqlLocalVariableDeclare sibling && IsPositionalByShape(InitializerOf(sibling)))
            {
                return true;
            }
        }

        return false;
    }

    private static SqlExpr? InitializerOf(TSqlLocalVariableDeclare declaration)
    {
        return declaration.AssignExpression.HasValue ? declaration.AssignExpression.Value.Value as SqlExpr : null;
    }

    // A literal under unary minus or plus still counts as a literal.
    private static bool IsLiteral(SqlExpr? expr)
    {
        return expr switch
        {
            SqlNegate negate => IsLiteral(negate.Expr),
            SqlPositive positive => IsLiteral(positive.Expr),
            ISqlLiteral => true,
            _ => false,
        };
    }
}
