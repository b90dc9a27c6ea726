/*
 * Runs at top priority to turn a T12 CALL of any routine whose last name part is SYSEXECSQL into
 * EXECUTE IMMEDIATE. While its children are visited, the context flag IsInsideCallSysExecSql is
 * true and the first argument's expression is decorated. If the dynamic SQL analyzer has run and
 * the call exposes a dynamic expression, the call is left in place. Otherwise the first argument's
 * text is transformed as embedded T12 SQL. On success that SQL replaces the argument, and on
 * failure the original expression is executed. Dynamic-SQL warnings and missing-dependency checks
 * are then applied to the result.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdCallSysExecSqlReplacer : TdSingleReplaceAstDelegate<SqlCall, SqlQuery, T12ToSnowReplacerContext>
{
    private const string SysExecSQLRight = "SYSEXECSQL";

    /// <summary>
    /// Both helpers are imported with AllowDefault, so they are null when nothing is exported.
    /// </summary>
    private readonly ITdDynamicSqlUsagesHelper TdDynamicSqlUsagesHelper;
    private readonly MissingDependenciesHelper MissingDependenciesHelper;

    [ImportingConstructor]
    public TdCallSysExecSqlReplacer(
        [Import(AllowDefault =true)] ITdDynamicSqlUsagesHelper tdDynamicSqlUsagesHelper, 
        [Import(AllowDefault =true)] MissingDependenciesHelper missingDependenciesHelper
        )
    {
        TdDynamicSqlUsagesHelper = tdDynamicSqlUsagesHelper;
        MissingDependenciesHelper = missingDependenciesHelper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Top;

    protected override bool IsApplicable(SqlCall node, T12ToSnowReplacerContext context)
    {
        // Only the right part of a dotted name is checked, so any qualifier such as X.SysExecSql
        // matches, while an unqualified name never does.
        if (node.RoutineInvocation.RoutineName is SqlDotName sqlDotName)
        {
            if (sqlDotName.Right is SqlSimpleName rightAsSimpleName)
            {
                return rightAsSimpleName.Name.Text.Equals(SysExecSQLRight, StringComparison.InvariantCultureIgnoreCase);
            }
        }
        return false;
    }

    protected override void BeforeChildren(SqlCall node, T12ToSnowReplacerContext ctx)
    {
        // The flag is set here and cleared in AfterChildren, so nested delegates can tell they are
        // inside this call only during its traversal.
        ctx.IsInsideCallSysExecSql = true;
        (node.RoutineInvocation.ArgumentList.Value.Arguments.First as SqlArgument).Expr.SetDecorationIsInsideCallSysExecSql(ctx.ItemInstance);
    }

    protected override void AfterChildren(SqlCall node, T12ToSnowReplacerContext ctx)
    {
        ctx.IsInsideCallSysExecSql = false;
    }

    protected override bool ReplaceNode(SqlCall node, T12ToSnowReplacerContext ctx, out SqlQuery result)
    {
        // Returning false with the node unchanged keeps the CALL when the analyzer has found its
        // dynamic expression.
        if (DynamicSqlAnalyzerCoverage.DidAnalyzerRun(ctx))
        {
            if (node is ISqlDynamicSqlExecution dynamicSqlExecution && 
                dynamicSqlExecution.GetDynamicSqlExpression() is not null)
            {
                result = node;
                return false;
            }
        }

        SqlArgument oldExprArg = node.RoutineInvocation.ArgumentList.Value.Arguments.First as SqlArgument;
        SqlExecuteImmediate mode = Sql.ExecuteImmediate();
        // This default body executes the original argument expression as is, and it is kept if the
        // embedded transform fails.
        SqlExecuteBodyExpr body =
            Sql.ExecuteBodyExpr(oldExprArg.Expr);
        
        // Remove surrounding quotes to transform the string into a raw string.
        string rawString = CommonUtils.PrettyPrint(oldExprArg.Expr, ctx.CurrentFileLocator).SingleTrim('\'');

        bool bypassHarvesting = false;
        TdEmbeddedTransformer<T12ToSnowReplacerContext> transformer = new(ctx, oldExprArg.Expr);
        if (transformer.TryTransformEmbeddedSql(rawString, out string transformedTdSql, out var ewiContainerBeforeOrphans))
        {
            // When the embedded result has to be commented out, the SqlNonQueryStatExecute EWI is
            // added to the final EXECUTE below.
            bypassHarvesting = RemoveOrCommentStatManager.Instance.HasToBeCommentedOut(ewiContainerBeforeOrphans);

            // A terminating semicolon is appended to the transformed SQL before it is wrapped as a
            // new literal.
            transformedTdSql = T12Utils.AddSemicolonToString(transformedTdSql);
            
            SqlLiteralExpr newExprArg = Sql.LiteralExpr(Sql.NlString(transformedTdSql));

            // EWIs are harvested onto the new literal only when the context was analyzed for
            // dynamic SQL.
            if (Decorations.WasAnalyzedForDynamicSql(ctx))
            {
                EmbeddedSqlEwiHarvester.HarvestAndStamp(ewiContainerBeforeOrphans as ICompound, newExprArg, ctx.ItemInstance);
            }

            body = Sql.ExecuteBodyExpr(newExprArg);
        }

        result = Sql.Execute(mode, body);


        if (bypassHarvesting)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SqlNonQueryStatExecute);
        }


        // The warning is tied to the context's original node rather than to this call.
        TdDynamicSqlUsagesHelper.AddWarning((ICompound)ctx.OriginalNode, result, ctx);
        
        MissingDependenciesHelper?.CheckForMissingDependencies(result, ctx);

        return true;
    }
}
