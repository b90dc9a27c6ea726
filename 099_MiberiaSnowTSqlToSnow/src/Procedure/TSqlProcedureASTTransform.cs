/*
 * Handles T-SQL routine bodies. For Snowflake output outside script migration, a CREATE PROCEDURE
 * body lacking BEGIN is rebuilt from the helper's statements, and its children are not visited.
 * For JavaScript, procedure and function bodies first emit the comments of their DECLARE
 * statements on an empty statement, then the body statements. After the body's children, the
 * UPDATE_ERROR_VARS_UDF function is registered.
 */
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlProcedureBodyReplacer : TSqlSingleReplaceAstDelegate<TSqlRoutineBody, TSqlRoutineBody, TSqlToSnowContext>
{
    protected override void EnterNode(TSqlRoutineBody node, TSqlToSnowContext ctx)
    {
        ctx.Visitor.SkipChildren(true);
        base.EnterNode(node, ctx);
    }

    protected override bool IsApplicable(TSqlRoutineBody node, TSqlToSnowContext context)
    {
        // Only the nearest parent is checked, and it must be a CREATE PROCEDURE.
        return !context.ShouldMigrateToSnowScript && context.GetParents().FirstOrDefault() is SqlCreateProcedure;
    }

    protected override TSqlRoutineBody NewNode(TSqlRoutineBody node, TSqlToSnowContext ctx)
    {
        // A body that already has BEGIN is returned as is. Otherwise a copy is made with the
        // statements taken from the helper.
        if (node.Begin.HasValue)
            return node;

        var statements = TSqlRoutineBodyHelper.GetStatements(node);

        return node.Copy(statements: statements);
    }
}

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlProcedureBodyTransformer : TSqlBaseTransformer<TSqlRoutineBody, TSqlToJSContext >
{
    protected override bool IsApplicable(TSqlRoutineBody delegator, TSqlToJSContext context)
    {
        return context.GetParents().FirstOrDefault() is SqlCreateProcedure or SqlCreateFunction;
    }

    protected override void Transform(TSqlRoutineBody node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // DECLARE comments are emitted on an empty statement ahead of the translated statements so
        // they appear above them. If no comments were collected, nothing extra is added.
        var merged = AddDeclareVariableComments(node.Statements);
        if (merged.Count > 0)
        {
            var emptyStat = JSEmit.Instance.EmptyStat();
            emptyStat = emptyStat.AddOriginalComments(merged);
            TargetUtils.Add(target, emptyStat);
        }
        // Statements come from the helper, not from node.Statements directly.
        TSqlRoutineBodyHelper.GetStatements(node).SetTarget(target, ctx);
    }

    /// <summary>
    /// Merges comments by position across every DECLARE wrapped in a TSqlStat, ignoring other
    /// statements. Returns an empty dictionary if there are none.
    /// </summary>
    private Dictionary<CommentPos, List<IComment>> AddDeclareVariableComments(Sequence<ISqlStatement> statements)
    {
        var mergedComments = new Dictionary<CommentPos, List<IComment>>();

        foreach (var statement in statements)
        {
            if (statement is not TSqlStat { Stat: SqlDeclareStatement declareStatement })
                continue;

            TSqlRoutineEmitter.MergeComments(ref mergedComments, declareStatement.CopyNodeComments(EmbeddedCommentsBehavior.LeaveFirstCommentAbove));
        }

        return mergedComments;
    }

    protected override void AfterChildren(TSqlRoutineBody node, TSqlToJSContext ctx)
    {
        // The UDF is registered only when a UdfManager is present.
        ctx.UdfManager?.AddUDF("UPDATE_ERROR_VARS_UDF", ctx);
    }
}
