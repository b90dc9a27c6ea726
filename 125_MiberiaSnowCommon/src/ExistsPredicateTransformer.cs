/*
 * Rewrites an EXISTS predicate into JavaScript for a Snowflake procedure. The subquery goes
 * through the subclass's ApplyTransformToSnow, is wrapped as SELECT COUNT(*) FROM (subquery), and
 * becomes an execution statement built by ObtainCodeToExecuteInsideExec. Then come _ROWS.next()
 * and var IF_EXISTS = _ROWS.getColumnValue(1). These statements are inserted into the enclosing
 * program or statement list, and the predicate's own slot receives IF_EXISTS >= 1.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.SymbolTable;

namespace Miberia.Snow.Common;

public abstract class ExistsPredicateTransformer{
    /// <summary>
    /// Takes the subquery from SqlServer and returns a new IAst to be processed in Snowflake.
    /// </summary>
    public abstract IAst ApplyTransformToSnow(ToJsContext ctx, IAst newNode, out bool resolved, ref IEmbeddedStatementContext embeddedContext);

    /// <summary>
    /// Subclasses return the JS expression that runs the given SQL, using the embedded context
    /// filled by ApplyTransformToSnow; the returned comments are attached to the emitted statement.
    /// </summary>
    public abstract JSExpr ObtainCodeToExecuteInsideExec(SqlCompound node, IEmbeddedStatementContext ctx, out List<IComment> comments);

    public bool Transform(SqlExistsPredicate node, IBuilderSlot target, ToJsContext ctx)
    {
        bool success = false;
        // The subquery is consumed here, so the visitor must not also transform it as a child.
        ctx.Visitor.SkipChildren(true);

        // The nearest owner that is a program or statement list is where the setup statements go;
        // when none exists, or the target is not an expression slot, the method returns false and
        // emits nothing.
        var startScope = target.GetOwner<BaseBuilder>(b => b is ISequenceBuilder<IJSProgramElement> || b is ISequenceBuilder<JSStat>);

        if (startScope is not null && target is IBuilderSlot<JSExpr>)
        {
            IAst newNode = node.TableSubQuery;
            IEmbeddedStatementContext embeddedContext = null;
            newNode = ApplyTransformToSnow(ctx, newNode, out var resolved, ref embeddedContext);

            // An unresolved result, or one that is no longer a subquery, also yields false.
            if (resolved && newNode is SqlSubQuery sqlNewNode)
            {
                var selectStmt = CreateNewSelect(sqlNewNode);
                List<JSStat> statements = CreateJSStatementExecuteRes(selectStmt, embeddedContext);
                var js = JSEmit.Instance;


                // The cursor must be advanced before a column is read, so next() is emitted before
                // the IF_EXISTS declaration.
                GenerateRowNext(statements, js);

                VarIfExists(statements, js);

                PrependJSStat(startScope as IBuilderSlot, statements);

                var node2Target = (IBuilderSlot<JSExpr>)target;

                // The predicate becomes IF_EXISTS >= 1, true whenever the count is at least one.
                var gtEqBuilder = node2Target.GetBuilder<JSGtEq, JSGtEq.Builder>(JSGtEq.Factory);
                gtEqBuilder.Right = js.Literal("1");
                gtEqBuilder.Left = js.SingleAccess("IF_EXISTS");

                success = true;
            }

        }

        return success;
    }

    private void VarIfExists(List<JSStat> statements, JSEmit js)
    {
        var root = js.ExprMemberAccess(js.SingleAccess("_ROWS"), "getColumnValue");
        var arg = js.ArgList([js.SimpleLiteralExpr(1)]);
        var values = js.Call(root, arg);
        var statement = js.VarStat(js.VarDeclarator("IF_EXISTS", values));
        statements.Add(statement);
    }


    private void GenerateRowNext(List<JSStat> statements, JSEmit js)
    {
        var root = js.ExprMemberAccess(js.SingleAccess("_ROWS"), "next");
        var rowCallExpr = js.Call(root, js.ArgList([]));

        statements.Add(js.ExpressionStat(rowCallExpr));
    }

    private void PrependJSStat(IBuilderSlot target, IEnumerable<JSStat> sql_stmts)
    {
        if (target is ISequenceBuilder<IJSProgramElement> script)
        {
            // Statements go before the current last element in their original order: with Count 3
            // they land at 2, 3 and so on, pushing the former last element after them.
            int index = script.Count - 1;
            foreach (var stmt in sql_stmts)
            {
                script.Insert(index++, stmt);
            }
        }
        else if (target is ISequenceBuilder<JSStat> statements)
        {
            int index = statements.Count - 1;
            foreach (var stmt in sql_stmts)
            {
                statements.Insert(index++, stmt);
            }
        }
        else
        {
            // Only the two sequence kinds matched by Transform's owner search are handled; any
            // other builder throws.
            throw new NotImplementedException($"Not implemented statement addition for target of type {target.GetType()}");
        }
    }

    /// <summary>
    /// Create new select statement using the node.
    /// <code>
    /// SELECT COUNT(*) FROM (subquery)
    /// </code>
    /// </summary>
    /// <returns>The new select statement</returns>
    private SqlSelect CreateNewSelect(SqlSubQuery node)
    {
        var emit = SqlEmit.Instance;

        // FUNCTION COUNT(*)
        var countFunction = GenerateCountFunction();
        // FROM (SELECT ...)
        var fromClause = CreateSelectFromClause(node);
        // SELECT COUNT(*) + FROM
        var clausesSelect = emit.SelectBody(null, [countFunction], fromClause);
        // Final SELECT COUNT(*) FROM (SELECT ...)
        var mainSelect = emit.Select(clausesSelect);

        return mainSelect;
    }

    /// <summary>
    /// Build the FROM clause that uses the subquery as a derived table:
    /// <code>
    /// FROM (subquery)
    /// </code>
    /// </summary>
    /// <returns>FROM CLAUSE</returns>
    private List<SqlSelectBodyClause> CreateSelectFromClause(SqlSubQuery node)
    {
        var emit = SqlEmit.Instance;

        var trueOption = new bool?(true);

        // Creates the expression
        SqlFromClause fromClauseFormat = emit.FromClause(trueOption, [emit.DerivedTableFactor(node)]);

        List<SqlSelectBodyClause> from_clauses = [fromClauseFormat];

        return from_clauses;
    }

    private List<JSStat> CreateJSStatementExecuteRes(SqlCompound node, IEmbeddedStatementContext ctx)
    {
        var expression = ObtainCodeToExecuteInsideExec(node, ctx, out var comments);

        var expressionStat = JSEmit.Instance.ExpressionStat(expression, true);
        // Comments from ObtainCodeToExecuteInsideExec are attached to the execution statement.
        expressionStat = NodeCommentsUtils.CommentAsJs(comments, expressionStat, null);

        List<JSStat> function = [expressionStat];

        return function;
    }

    private SqlFunctionExpr GenerateCountFunction()
    {
        var emit = SqlEmit.Instance;
        // COUNT(*) returns exactly one row, so the single next() call and getColumnValue(1) read
        // that count.
        return emit.FunctionExpr(
            emit.SingleNameExpr("COUNT"),
            emit.ArgumentList([
                emit.Argument(emit.SingleNameExpr("*"))
                    ]));
    }
}
