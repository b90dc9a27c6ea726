/*
 * Converts a cursor FOR loop into a JS for loop driven by a cursor object. Transform works out the
 * loop variable and cursor names, pulls the SELECT out of the cursor specification and converts it
 * to Snow SQL. On success it emits the loop and then a CLOSE call after it; otherwise it logs the
 * statement as not converted. Inside the loop, a let declaration initialises the cursor, the
 * condition calls NEXT, and the body updates the loop variable before running the translated
 * statements.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// T12 Delegate for <see cref="SqlForStatement"/> transformation to
/// snow-js. FOR iterator_name [AS cursor_name]
/// CURSOR [FOR|WITH] SQL_statement_name [USING arg_type ]
/// FOR SQL_statement_literal [USING arg_type ]
/// [DO statement_block ] cursor_name
/// END FOR;
/// </summary>
[Export("T12->Javascript", typeof(IExtensibleAstDelegate))]
public class TdForStatementTransformer : TdScopeTransformAstDelegate<SqlForStatement, T12ToJsTransformerContext>
{
    /// <summary>
    /// Appended to build a cursor name when the FOR has no cursor name or when its cursor name
    /// equals the loop variable.
    /// </summary>
    private const string CursorSuffix = "_CURSOR";
    private readonly ProcedureLoggingUtils ProcedureLoggingUtils;
    private readonly TdCursorHelperGenerator tdCursorHelperGenerator;

    /// <summary>
    /// Gets the scprioritary level
    /// </summary>
    /// <value>
    /// The scprioritary.
    /// </value>
    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    /// <summary>
    /// Initializes a new instance of the class <see cref="TdForStatementTransformer"/>.
    /// </summary>
    /// <param name="procedureLoggingUtils">The procedure logging utils.</param>
    /// <param name="tdCursorHelperGenerator">The td cursor helper generator.</param>
    [ImportingConstructor]
    public TdForStatementTransformer([Import(AllowDefault = true)] ProcedureLoggingUtils procedureLoggingUtils,
        TdCursorHelperGenerator tdCursorHelperGenerator)
    {
        // Only this helper is imported with AllowDefault, so it may be null when no export exists.
        this.ProcedureLoggingUtils = procedureLoggingUtils;
        this.tdCursorHelperGenerator = tdCursorHelperGenerator;
    }

    /// <summary>
    /// Transforms the specified node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <param name="target">The target.</param>
    /// <param name="ctx">The CTX.</param>
    protected override void Transform(SqlForStatement node, IBuilderSlot target, T12ToJsTransformerContext ctx)
    {
        // Only the first name in the list is used, uppercased so it compares cleanly with the
        // uppercased cursor name.
        var forVariableName = node.NameList.Names.First.GetName().ToUpper();
        var forBody = (SqlForQueryBody)node.ForBody;
        var forCursorName = GetCursorName(forBody, forVariableName);

        var nodeSelect = GetNewNode(forBody);
        T12EmbeddedStatementContext embeddedCtx;
        // ApplyTransformToSnow may replace nodeSelect through ref, and the converted node is the
        // one cast to ICompound for the loop.
        if (nodeSelect is not null && TdToSnowTransformationUtilities.ApplyTransformToSnow(ref nodeSelect, ctx, out embeddedCtx))
        {
            var scopeJsFor = CreateJsFor(node, (ICompound)nodeSelect, forVariableName, forCursorName, ctx, embeddedCtx);
            // The loop is added before the CLOSE statement so the cursor is closed after the last
            // iteration.
            target.AddWithBuilder<JSForVar, JSForVar.Builder>(scopeJsFor);

            // add close
            AddClose(target, forCursorName);
        }
        else
        {
            ProcedureLoggingUtils.LogNotConvertedProcedureStatement(node, target, ctx, IssueName.ElementNotConverted, "FOR LOOP");
        }
    }

    /// <summary>
    /// GGes the new node.
    /// </summary>
    /// <param name="node">The node.</param>
    /// <returns></returns>
    private IAst GetNewNode(SqlForQueryBody node)
    {
        // Checks run in order: a plain SELECT or set operation, then the query inside a locking
        // clause, then the select inside a nested query; anything else returns null and ends in
        // the not-converted log.
        if (IsValidQuery(node.CursorSpecification))
            return node.CursorSpecification;
        if (node.CursorSpecification is TdLockingQuery lockingQuery && IsValidQuery(lockingQuery.Query.Value))
            return lockingQuery.Query.Value;
        if (node.CursorSpecification is SqlNestedQuery nestedQuery && IsValidQuery(nestedQuery.Select))
            return nestedQuery.Select;
        return null;
    }

    private bool IsValidQuery(ISqlStatement query)
    {
        // A set operation such as a UNION is accepted alongside a plain SELECT.
        return query is SqlSelect or SqlSetOperation;
    }

    private JSForVar.Builder CreateJsFor(SqlForStatement node, ICompound select, string forVariableName, string forCursorName, T12ToJsTransformerContext ctx,
        T12EmbeddedStatementContext embeddedCtx)
    {
        SqlForQueryBody forBody = node.ForBody as SqlForQueryBody;
        SqlForDoLoopBody loopBody = (SqlForDoLoopBody)node.LoopBody;
        JSEmit js = JSEmit.Instance;

        // Comments are cut from the FOR node so they appear once, on the generated loop.
        Dictionary<CommentPos, List<IComment>> comments = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.All);

        JSExpr cursorStatement;
        JSExpr bindExpressions;
        // When the helper cannot produce a statement and binds, the original cursor specification
        // (not the converted SELECT) is printed as a string literal with an empty bind array.
        if (!tdCursorHelperGenerator.GetCursorNewSelectStatementAndBinds(select, embeddedCtx, out cursorStatement, out bindExpressions, ctx))
        {
            cursorStatement = js.Literal(CommonUtils.PrettyPrint(forBody.CursorSpecification, ctx.CurrentFileLocator, true, false));
            bindExpressions = js.ArrayLiteral();
        }

        var cursorDeclarator = tdCursorHelperGenerator.CreateCursorInit(forCursorName, true, cursorStatement, bindExpressions, js.Literal(false));
        JSForVar.Builder forStatement = CommentUtils.AddOriginalComments<JSForVar.Builder, JSForVar>(
            new JSForVar.Builder(),
            comments,
            JSLanguageServices.Instance);
        // let keeps the cursor variable scoped to the loop.
        forStatement.VarDeclarationKeyword = VarDeclarationKeyword.Let;
        forStatement.InitDeclarators = Sequence.Create<JSVarDecl, JSComma>(new List<JSVarDecl> { cursorDeclarator });
        // The condition is "CURSOR.NEXT()", so the loop stops when NEXT returns a falsy value.
        forStatement.Condition = js.Call(js.ExprMemberAccess(js.SingleAccess(forCursorName), "next".ToUpper()));

        JSBlock.Builder blockBuilder = forStatement.GetBodyBuilder(JSBlock.Factory);
        // The update of the loop variable from the current row goes first, so the translated
        // body statements after it read the row of this iteration.
        blockBuilder.StatsBuilder.Add(tdCursorHelperGenerator.CreateUpdateCurrentStatement(forVariableName, forCursorName));

        // The loop statements are routed into the block builder after the current-row update,
        // keeping that update first.
        loopBody.Statements.SetTarget(blockBuilder.StatsBuilder, ctx);

        List<IComment> generatedComments = new List<IComment>();
        // Performance review comments for the loop body are collected into a new list and set on
        // the for statement.
        TdToJsTransformationUtilities.Instance.AddPerformanceReviewComments(node, ctx, generatedComments, loopBody.Statements);
        forStatement.Comments = js.Comments(generatedComments.ToSeq());

        return forStatement;
    }

    private string GetCursorName(SqlForQueryBody node, string forVariableName)
    {
        if (node.CursorCall.HasValue)
        {
            var cursorName = node.CursorCall.Value.Name.GetName().ToUpper();
            // For example, "FOR r AS c" gives "C", "FOR r AS r" gives "R_CURSOR", and a FOR
            // without AS also gives "R_CURSOR".
            return cursorName.Equals(forVariableName) ? $"{cursorName}{CursorSuffix}" : cursorName;
        }

        return $"{forVariableName}{CursorSuffix}";
    }

    private void AddClose(IBuilderSlot target, string forCursorName)
    {
        JSEmit js = JSEmit.Instance;
        JSSingleAccess cursor = js.SingleAccess(forCursorName);
        JSCall cursorClose = js.Call(js.ExprMemberAccess(cursor, "CLOSE"));
        // The output is "CURSOR.CLOSE();", placed in the outer target after the loop rather than
        // inside its body.
        target.Add(js.ExpressionStat(cursorClose));
    }
}
