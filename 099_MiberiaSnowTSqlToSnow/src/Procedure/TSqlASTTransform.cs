/*
 * Adapts T-SQL nodes during translation to Snowflake script and to JavaScript. Guard wraps an
 * EXECUTE IMMEDIATE of a host parameter in a not-null check when the context is inside a script
 * node. OBJECT_NAME(@@PROCID) inside procedural blocks becomes a bound expression registered in
 * the context's bindings. For JavaScript, compounds that failed to parse become empty statements
 * carrying a comment. Plus nodes first try dynamic SQL concatenation handling and otherwise become
 * a JS plus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Zenletia.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils.TSqlRoutineBodyHelper;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Procedure;

public static class TSqlNullStatementExecuteGuard
{
    static readonly SqlEmit Sql = SqlEmit.Instance;
    static readonly SfEmit Sf = SfEmit.Instance;

    /// <summary>
    /// Returns the replacement unchanged unless every check below passes. All of these must hold:
    /// the context is a TSqlToSnowContext migrating to script, it is inside a script node, and its
    /// parent is not an insert-into-execute. The replacement must also be an EXECUTE IMMEDIATE.
    /// </summary>
    public static ICompound Guard(ICompound replacement, SqlExpr statement, ToSnowContext ctx)
    {
        var toSnowContext = ctx as TSqlToSnowContext;
        if (toSnowContext is null
            || !ctx.ShouldMigrateToSnowScript
            || !toSnowContext.IsInsideScriptNode()
            || toSnowContext.Parent is TSqlInsertIntoExecute
            || replacement is not SqlExecute execute)
        {
            return replacement;
        }

        if (execute.ExecuteStart is not SqlExecuteImmediate)
        {
            return replacement;
        }

        // A non-null statement takes precedence over the body expression when picking the target.
        // So a given statement that is not a host parameter leaves the replacement unwrapped, even
        // if the body expression is one.
        if (execute.ExecuteBody is not SqlExecuteBodyExpr { Expr: { } executeTargetExpression }
            || (statement ?? executeTargetExpression) is not SqlHostParameterName
            {
                Identifier: ISqlName targetName
            })
        {
            return replacement;
        }

        // Executes that return values or bind any output variables are left unwrapped.
        if (TSqlDecorations.IsExecuteWithReturnValues(execute, toSnowContext.ItemInstance)
            || TSqlDecorations.GetExecuteOutputVariables(execute, toSnowContext.ItemInstance) is { Count: > 0 })
        {
            return replacement;
        }

        // Builds a fresh "@name IS NOT NULL" condition from the target's name alone, rather than
        // reusing the original expression node.
        var targetIsNotNull = SqlEmit.Instance.NullPredicate(
            SqlEmit.Instance.HostParameterName(
                SqlEmit.Instance.SingleNameExpr(targetName.GetName())
            ),
            SqlEmit.Instance.NullPredicateIsNotNull(
                SqlEmit.Instance.NotKeyword()
            )
        );

        // The execute becomes the only statement of the IF body, ending with a semicolon, and
        // there is no else branch. EXECUTE IMMEDIATE @sql therefore runs only when @sql is not
        // null.
        return SfEmit.Instance.IfStatement(
            targetIsNotNull,
            Sequence.Create<ISqlStatement>(
                SfEmit.Instance.Stat(execute, semicolon: true)
            )
        );
    }
}

/// <summary>
/// The Object_Name usage -> replaced by a binding that holds the procedure name
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlObjectNameReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlEmbeddedStatementContext>
{
    const string OBJECTNAME = "OBJECT_NAME";
    const string PROCNAME = "PROC_NAME";

    public override PriorityLevel SCPriority => (PriorityLevel)100;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlEmbeddedStatementContext context)
    {
        return node.Name.GetStart().Text.Equals(OBJECTNAME, StringComparison.OrdinalIgnoreCase)
            && node.ArgumentList.Arguments.Count > 0
            && node.ArgumentList.Arguments[0].GetEnd().Text.Equals("@@PROCID", StringComparison.OrdinalIgnoreCase)
            && context.IsEmbeddedInProceduralBlock;
    }

    /// <summary>
    /// Creates a binding named PROC_NAME and adds it to the context's bindings. The returned
    /// replacement is the bound expression emitted for the original call.
    /// </summary>
    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlEmbeddedStatementContext ctx)
    {
        var binding = BindingTransformer.Instance.CreateBinding(PROCNAME);
        var variableExpression = BindingTransformer.Instance.EmitBindedExpression(node);
        ctx.Bindings.Add(binding);
        return variableExpression;
    }

    protected override void EnterNode(SqlFunctionExpr node, TSqlEmbeddedStatementContext ctx)
    {
        // Passes false to SkipChildren, where the procedure-body replacer passes true, before the
        // base entry logic runs.
        ctx.Visitor.SkipChildren(false);
        base.EnterNode(node, ctx);
    }
}

[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlParsingErrorHandlerTransformer : BaseTransformAstDelegate<SqlCompound, ToJsContext>
{
    public override PriorityLevel SCPriority => (PriorityLevel)(-10);

    /// <summary>
    /// Only compounds flagged as parse errors are handled, at priority -10.
    /// </summary>
    protected override bool IsApplicable(SqlCompound delegator, ToJsContext context) => delegator.IsError;

    /// <summary>
    /// The comment joins the ParsingError EWI text with the pretty-printed source of the failed
    /// node. If applying the comment yields null, a plain empty statement is used, so the target
    /// always receives one statement.
    /// </summary>
    protected override void Transform(SqlCompound node, IBuilderSlot target, ToJsContext ctx)
    {
        JSEmptyStat jSStat = JSEmit.Instance.EmptyStat();
        var parsingErrorArguments = ParsingErrorInformationHelper.GetArgumentsForParsingError(node, ctx);
        var nodes = new List<string>()
        {
            this.EwiProcessor.ProcessEWI(node, ctx, Issues.IssueName.ParsingError, true, parsingErrorArguments),
            Miberia.Snow.Common.CommonUtils.PrettyPrint(node, ctx.CurrentFileLocator)
        };
        jSStat = NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(nodes, jSStat) ?? JSEmit.Instance.EmptyStat();
        TargetUtils.Add(target, jSStat);
    }
}

/// <summary>
/// Transforms TSqlPlus binary operation (string concatenation) nodes into JS binary plus nodes
/// </summary>
[Export("TSql->Javascript", typeof(IExtensibleAstDelegate))]
public class TSqlPlusTransformer : TSqlBaseTransformer<SqlPlus, TSqlToJSContext>
{
    protected override void Transform(SqlPlus node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        var embeddedTransformer = new TSqlEmbeddedTransformer<TSqlToJSContext>(ctx);
        var transformationState = new DynamicSqlTransformerToJs<TSqlToJSContext, TSqlToSnowContext>(node, ctx, EwiProcessor, embeddedTransformer);
        // Dynamic SQL concatenation handling gets the first chance. Only when it reports the node
        // unhandled is a JSPlus built, with each operand routed into its slot and given a default
        // expression.
        if (!DynamicSqlTransformationHelper<CollectDynamicTSqlInfoContext>.TransformConcatenationNode(target, out var treatedNode, transformationState))
        {
            var result = TargetUtils.AddWithFactory(target, JSPlus.Factory);
            node.Left.SetTarget(result.GetLeftSlot(), JSDefaults.DefaultExpression, ctx);
            node.Right.SetTarget(result.GetRightSlot(), JSDefaults.DefaultExpression, ctx);
        }
    }
}
