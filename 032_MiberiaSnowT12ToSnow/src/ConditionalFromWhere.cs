using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;
/// <summary>
/// Provides utilities for transforming SQL WHERE and FROM clauses
/// into structured SELECT statements.
/// 
/// <para>
/// Main execution path:
/// <code>
/// TransformRollback(...)
///         │
///         ▼
///  Builds JS statements ──► Emit Execution Query 
///         │
///         ▼
///  If ( <Where detected on Rollback> )
///     {
///         <Emit Execution Query>
///         <Put JS Statements of Query Execution>
///     }
/// </code>
/// </para>
/// </summary>
public static class ConditionalFromWhere
{
    /// <summary>
    /// Path for <see cref="TransformRollback"/>:
    /// <code>
    /// TransformRollback(node, target, ctx, message, fromOption, whereOption)
    ///         │
    ///         ▼
    /// Emit Exec with ROLLBACK
    ///         │
    ///         ▼
    /// Has WHERE? ──No──► Add Exec
    ///         │
    ///        Yes
    ///         ▼
    /// FROM exists? ──Yes──► <see cref="TransformStatementWithFrom"/>
    ///         │
    ///        No
    ///         ▼
    /// Multi-table WHERE? ──Yes──► <see cref="TransformStatementWithTableReferences"/>
    ///         │
    ///        No
    ///         ▼
    /// ──► <see cref="TransformStatementWithoutFrom"/>
    /// </code>
    /// </summary>
    private static Zenletia.JavaScript.AST.JSEmit Js { get; } = Zenletia.JavaScript.AST.JSEmit.Instance;
    private static Miberia.AnsiSql.AST.SqlEmit Sql { get; } = Miberia.AnsiSql.AST.SqlEmit.Instance;
    private static Miberia.Snow.T12ToSnow.TdToJsTransformationUtilities JsHelper { get; } = TdToJsTransformationUtilities.Instance;
    public const string ReturnMessage = "ROLLBACK RETURN MESSAGE";
    private const string CountFunction = "COUNT";
    /// <summary>
    /// Transform the TERADATA SQLs commands like : 
    /// <para>ROLLBACK [WORK] [RETURN MESSAGE text [USING (expr [AS name][,...])]|EXIT[text['['USING (expr [AS name][,...])]]]];</para>
    /// <para>ROLLBACK WORK :: ABORT statement (see ABORT)</para>
    /// </summary>
    /// <param name="node"> Node casted and without implemented of Tera Data.</param>
    /// <param name="target"> Target of visitor.</param>
    /// <param name="ctx"> Javascript context.</param>
    /// <param name="message"> Message.</param>
    /// <param name="fromOption"> From.</param>
    /// <param name="whereOption"> Condition.</param>
    public static void TransformRollback(this ISqlStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx, Option<SqlLiteral> message, Option<SqlFromClause> fromOption, Option<SqlWhereClause> whereOption)
    {
        // The rollback statements are built in every case. They are either emitted as they are or
        // become the then-branch of a conditional.
        List<JSStat> kblock = EmitStatsWithRollBack(ctx, message);
        if (whereOption.HasValue)
        {
            TransformRollbackWithCondition(node, target, ctx, fromOption, whereOption, kblock);
            return;
        }
        // With no WHERE the rollback runs unconditionally.
        foreach (var re in kblock)
            target.Add(re);
    }

    /// <summary>
    /// Generate the conditional statement for rollback evaluating.
    /// </summary>
    /// <param name="node"> Node casted and without implemented of Tera Data.</param>
    /// <param name="target"> Target of visitor.</param>
    /// <param name="ctx"> Javascript context.</param>
    /// <param name="fromOption"> From.</param>
    /// <param name="whereOption"> Condition.</param>
    /// <param name="rollBackStats"> List of rollback stats.</param>
    private static void TransformRollbackWithCondition(ISqlStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx, Option<SqlFromClause> fromOption, Option<SqlWhereClause> whereOption, List<JSStat> rollBackStats)
    {
        // The rollback statements are wrapped in one block so they can serve as the single Then
        // branch of the if-test.
        var rollBackBlock = Js.Block(rollBackStats);
        // A FROM takes priority. The WHERE is then checked against the rows of those tables,
        // whatever the WHERE contains.
        if (fromOption.HasValue)
        {
            TransformStatementWithFrom(fromOption, whereOption, target, ctx, rollBackBlock);
            return;
        }
        //Get the where
        var where = whereOption.Value;
        //Validate if the where contains data information.
        var tablesReferences = new List<string>();
        // A true result means some function in the WHERE takes a qualified column as its first
        // argument. No count query is built for that case; the whole statement is commented out
        // with a warning instead.
        if(where.CollectInformationWhere(tablesReferences))
        {
            CommentUnsupportedAbort(node, target, ctx);
            return;
        }
        // Qualified names in the WHERE with no FROM give the table list for a generated FROM. With
        // none, the condition is turned straight into a JavaScript if-test.
        if (tablesReferences.Count > 0)
        {
            TransformStatementWithTableReferences(where, target, ctx, tablesReferences, rollBackBlock);
            return;
        }
        TransformStatementWithoutFrom(node, target, ctx, rollBackBlock);
    }

    /// <summary>
    /// Build the select for rollback evaluating using multiple tables included on where statement.
    /// </summary>
    /// <param name="where"> Where statement originally.</param>
    /// <param name="tablesReferences"> List of references evaluated </param>
    /// <param name="isBteq"> Bteq flag.</param>
    /// <param name="useCountInto"> Add or not the count into.</param>
    /// <param name="nameProvider"> Name Provider.</param>
    public static SqlSelect BuildSelectWithTableReferences(this SqlWhereClause where, List<string> tablesReferences, bool isBteq, bool useCountInto = false, SqlNameProvider? nameProvider = null)
    {
        var (selectElement, into) = BuildSelectElement(useCountInto);
        var body = Sql.SelectBodySequence(into, TurnListToFrom(Sql, tablesReferences, isBteq, nameProvider), where);
        return Sql.Select(Sql.SelectBody(null, new List<SqlExpr> { selectElement }, body));
    }

    /// <summary>
    /// Build the select for rollback evaluating using the same name or not from sql from.
    /// </summary>
    /// <param name="from"> Sql from clause.</param>
    /// <param name="where"> Where statement originally.</param>
    /// <param name="useCountInto"> Add or not the count into.</param>
    public static SqlSelect BuildSelect(this SqlFromClause from, SqlWhereClause where, bool useCountInto = false)
    {
        var (selectElement, into) = BuildSelectElement(useCountInto);
        var body = Sql.SelectBodySequence(into, from, where);
        return Sql.Select(Sql.SelectBody(null, new List<SqlExpr> { selectElement }, body));
    }

    /// <summary>
    /// Collect the information where and evaluate of exists a function executed.
    /// </summary>
    /// <param name="whereNode"> Where node.</param>
    /// <param name="tablesReferences"> Tables where.</param>
    public static bool CollectInformationWhere(this SqlWhereClause whereNode, List<string> tablesReferences)
    {
        //Flag for function information on where statement.
        var hasTableReferenceFunction = false;

        var searchState = new SearchState();
        searchState.EnableParentTracking();

        //Search table references and functions over qualified names.
        new Searcher<SearchState>()
        {
            // This spec only raises the flag. The second spec, combined with |, still gathers
            // table names in the same pre-order pass, so both outputs come from one traversal.
            Spec = RSpec<ReplaceState>.New<SqlFunctionExpr, SearchState>((function, _) =>
            {
                if (function.GetArgumentAt<SqlArgument>(0)?.Expr is SqlQualifiedNameExpr)
                {
                    hasTableReferenceFunction = true;
                }
            })
            |
            RSpec<ReplaceState>.New<SqlQualifiedNameExpr, SearchState>((exprMemberAccess, state) =>
            {
                // Parent tracking is switched on again inside the callback so that state.Parent
                // holds the node above this name. Columns under an aggregate such as COUNT(t.c)
                // are not collected as tables.
                state.EnableParentTracking();
                // Only the left part of a name like T.C is recorded, once per distinct spelling.
                // Matching is ordinal, so "t" and "T" become two FROM entries.
                if (state.Parent is not SqlGeneralSetFunction &&
                exprMemberAccess.Left is SqlSingleNameExpr leftMember &&
                !tablesReferences.Contains(leftMember.Name.Text))
                {
                    tablesReferences.Add(leftMember.Name.Text);
                }
            })
        }
        .Execute(whereNode, Traversal.PreOrder, searchState); 

        return hasTableReferenceFunction;
    }

    private static (SqlExpr SelectElement, SqlInto? Into) BuildSelectElement(bool useCountInto)
    {
        SqlExpr selectElement = Sql.SingleNameExpr("*");
        SqlInto? into = null;
        if (useCountInto)
        {
            // With useCountInto the select list becomes COUNT(*) INTO _ROW_COUNT. Otherwise it
            // stays *, which fits the ROW_COUNT > 0 test used after execution.
            selectElement = Sql.FunctionExpr(Sql.SingleNameExpr(CountFunction), Sql.ArgumentList(Sql.Argument(selectElement)));
            into = Sql.Into(Sequence.Create<SqlArgumentBase, SqlComma>([Sql.Argument(Sql.SingleNameExpr("_ROW_COUNT"))]));
        }
        return (selectElement, into);
    }

    private static void TransformStatementWithFrom(Option<SqlFromClause> fromOption, Option<SqlWhereClause> whereOption, IBuilderSlot target, T12ToJsTransformerContext ctx, JSStat thenStatements)
    {
        CreateSelectTransformedAndAdd(fromOption.Value, whereOption.Value, target, ctx);
        // The then-branch runs only when the query above returned at least one row.
        var ifBuilder = new JSIf.Builder
        {
            Condition = Js.Gt(Js.SingleAccess("ROW_COUNT"), Js.SimpleLiteralExpr(Js.SimpleLiteral(0))),
            Then = thenStatements
        };
        target.AddWithBuilder<JSIf, JSIf.Builder>(ifBuilder);
    }

    private static void TransformStatementWithTableReferences(SqlWhereClause where, IBuilderSlot target, T12ToJsTransformerContext ctx, List<string> tablesReferences, JSStat thenStatements)
    {
        // ctx.IsScript is passed as the Bteq flag. No name provider is given, so table names stay
        // as written in the WHERE.
        var newSqlSelect = TdToSnowTransformationUtilities.TransformNodeToSnow(BuildSelectWithTableReferences(where, tablesReferences, ctx.IsScript), ctx, out var artifacts);
        var jsSelect = JsHelper.CreateJSStatementExecuteRes(newSqlSelect, artifacts);
        target.AddRange(jsSelect);
        var ifBuilder = new JSIf.Builder
        {
            Condition = Js.Gt(Js.SingleAccess("ROW_COUNT"), Js.SimpleLiteralExpr(Js.SimpleLiteral(0))),
            Then = thenStatements
        };
        target.AddWithBuilder<JSIf, JSIf.Builder>(ifBuilder);
    }

    private static void TransformStatementWithoutFrom(ISqlStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx, JSStat thenStatements)
    {
        var ifBuilder = new JSIf.Builder();
        switch (node)
        {
            case TdAbort tdAbort:
                // The ABORT node's WHERE is read straight from its own Where option. The caller
                // only reaches here when a WHERE was passed in, and Value assumes that option
                // holds one.
                tdAbort.Where.Value.Condition.SetTarget(ifBuilder.GetConditionSlot(), JSDefaults.DefaultCondition, ctx);
                break;
            case SqlRollback rollbackNode:
                (rollbackNode.Options.FirstOrDefault(x => x is SqlWhereClause) as SqlWhereClause)!.Condition.SetTarget(ifBuilder.GetConditionSlot(), JSDefaults.DefaultCondition, ctx);
                break;
        }
        ifBuilder.Then = thenStatements;
        target.AddWithBuilder<JSIf, JSIf.Builder>(ifBuilder);
    }

    private static void CommentUnsupportedAbort(ISqlCompound node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        var jStat = Js.EmptyStat();
        var sqlNodeAsComment = NodeCommentsUtils.ObtainSqlNodeToComment(node, ctx.CurrentFileLocator);
        var issueMsg = ctx.EwiManager.ProcessEWI(node, ctx, IssueName.ETL_ABORT_STATEMENT_COMMENTED);
        jStat = NodeCommentsUtils.ApplyBlockCommentToNodeAbove(sqlNodeAsComment, jStat, issueMsg);
        target.Add(jStat);
    }

    private static List<JSStat> EmitStatsWithRollBack(T12ToJsTransformerContext ctx, Option<SqlLiteral> message)
    {
        // An empty statement text goes to the exec generator. The SQL to run is carried by the
        // sql_stmt variable declared just before it.
        var transactionStatement = string.Empty;
        var statSqlExecute = Js.ExpressionStat(TdExecHelperGenerator.Instance.CreateExecStatementExpression(transactionStatement), true);
        if (message.HasValue)
        {
            // Single quotes are trimmed from the ends of the message, and it is re-quoted with
            // double quotes for JavaScript.
            var retMessageSqlLiteral = Js.Literal(message.Value.Text.Trim('\''), QuoteType.DoubleQuote);
            // Line breaks are removed so the printed message fits in a single line comment.
            var retCommented = CommonUtils.PrettyPrint(retMessageSqlLiteral, ctx.CurrentFileLocator).Replace("\r", string.Empty).Replace("\n", string.Empty);
            var ewiComment = ctx.EwiManager.ProcessEWI(retMessageSqlLiteral, ctx, IssueName.ROLLBACK_RETURN_PROCESSED, ReturnMessage);
            // Two leading comments are added, the warning first and then the message text. Their
            // final order depends on how ApplyToComments adds them.
            statSqlExecute = CommentsManager.ApplyToComments(CommentsManager.ApplyToComments(statSqlExecute, above: c => c.Add(Js.LineComment(ewiComment))),
                                            above: c => c.Add(Js.LineComment(retCommented)));
        }
        // The order is fixed: sql_stmt must be declared before the exec statement that runs it.
        return 
        [
            //var sql_stmt = "ROLLBACK"
            Js.VarStat(Js.VarDeclarator("sql_stmt", Js.Literal("ROLLBACK", QuoteType.DoubleQuote))),
            //JS exec
            statSqlExecute
        ];
    }

    /// <summary>
    /// Create the SELECT evaluating a where clause and from clause using the original table name on the Sql Node.
    /// If the SQL Statement has no FROM, then the method is unable to execute.
    /// </summary>
    private static void CreateSelectTransformedAndAdd(SqlFromClause from, SqlWhereClause where, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        // Builds a plain SELECT * over the statement's own FROM and WHERE, with no COUNT INTO; the
        // following if-test reads ROW_COUNT. Artifacts from the Snowflake transform are handed on
        // to the execute helper.
        var newSqlSelect = TdToSnowTransformationUtilities.TransformNodeToSnow(BuildSelect(from, where), ctx, out var artifacts);
        // When the transform yields no select, no query is emitted, but the caller still adds the
        // ROW_COUNT test after this.
        if (newSqlSelect is not null)
        {
            var jsSelect = JsHelper.CreateJSStatementExecuteRes(newSqlSelect, artifacts);
            target.AddRange(jsSelect);
        }
    }

    /// <summary>
    /// Turn a list(tables name) to from clause with new tables names using the SqlNamesProvider.
    /// </summary>
    /// <param name="tablesReferences"> A list of tables present on the where clause.</param>
    private static SqlFromClause TurnListToFrom(SqlEmit sql, List<string> tablesReferences, bool isBteq, SqlNameProvider? nameProvider = null)
    {
        var fromElements = new List<SqlFromElement>();
        foreach (var t in tablesReferences)
        {
            // Convert string to SqlName then check if exists a name to change.
            SqlName sqlNameReference = sql.SimpleName(t);
            if (nameProvider is not null)
            {
                // The name provider can give a renamed table; the result is cast back to SqlName.
                sqlNameReference = (SqlName)nameProvider.GetNewName(sqlNameReference, isBteq);
            }
            fromElements.Add(sql.TableOrQueryFactor(sqlNameReference));
        }
        // A FROM clause is built from the list. With several tables they are simply listed, so the
        // WHERE is evaluated over their combination.
        return sql.FromClause(true, fromElements);
    }
}
