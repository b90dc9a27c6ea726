/*
 * Rewrites EXECUTE statements whose body is an expression into EXECUTE IMMEDIATE over a
 * transformed string literal. ReplaceNode first defers to dynamic SQL analysis when that analysis
 * has already covered the node. It then strips the quotes from the printed expression and
 * transforms the embedded SQL. If the parsed SQL must be commented out, it restores the original
 * node and marks it as failed. Each path that gets past the early return ends by adding dynamic
 * SQL warnings, checking dependencies and skipping the node's children.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.T12Data.Sql.Ast;
using Miberia.Snow.Common.Delegates.DynamicSqlAnalysis;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Miberia.Snow.Issues;
using AstNode = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Converter to handle ExecuteBody that contains SqlExecuteBodyExpr types.
    /// This class handles the processing of SQL execution statements with expression bodies.
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdToSSExecuteBodyExprReplacer : TdSingleReplaceAstDelegate<SqlExecute, SqlQuery, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;
        private readonly ITdDynamicSqlUsagesHelper TdDynamicSqlUsagesHelper;
        private readonly MissingDependenciesHelper MissingDependenciesHelper;

        [ImportingConstructor]
        public TdToSSExecuteBodyExprReplacer(
            [Import(AllowDefault = true)] ITdDynamicSqlUsagesHelper tdDynamicSqlUsagesHelper,
            [Import(AllowDefault = true)] MissingDependenciesHelper missingDependenciesHelper)
        {
            TdDynamicSqlUsagesHelper = tdDynamicSqlUsagesHelper;
            MissingDependenciesHelper = missingDependenciesHelper;
        }

        protected override bool IsApplicable(SqlExecute node, T12ToSnowReplacerContext context)
            => node.ExecuteBody is SqlExecuteBodyExpr && context.ShouldMigrateToSnowScript;

        protected override bool ReplaceNode(SqlExecute node, T12ToSnowReplacerContext ctx, out SqlQuery result)
        {
            // When the analyzer ran and the node exposes a dynamic SQL expression, returning false
            // leaves the node unrewritten by this replacer. The result is assigned only because
            // out parameters must be.
            if (DynamicSqlAnalyzerCoverage.DidAnalyzerRun(ctx) && node is ISqlDynamicSqlExecution dynamicExecution && dynamicExecution.GetDynamicSqlExpression() != null)
            {
                result = node;
                return false;
            }

            var execBody = (SqlExecuteBodyExpr)node.ExecuteBody;
            string sOriginalStatement = CommonUtils.PrettyPrint(execBody.Expr, ctx.CurrentFileLocator);
            bool isAnalyzed = false;
            // The original node is the default result, kept when TryTransformEmbeddedSql fails.
            result = node;
            var transformer = new TdEmbeddedTransformer<T12ToSnowReplacerContext>(ctx, execBody.Expr);
            // Strips one pair of enclosing single quotes, so 'SELECT 1' becomes SELECT 1. The
            // length check stops a lone quote character from counting as both the opening and the
            // closing quote.
            if (sOriginalStatement.Length >= 2 && sOriginalStatement[0] == '\'' && sOriginalStatement[sOriginalStatement.Length - 1] == '\'')
                sOriginalStatement = sOriginalStatement.Substring(1, sOriginalStatement.Length - 2);

            if (transformer.TryTransformEmbeddedSql(sOriginalStatement, out string replacement, out IAst parsedAst))
            {
                // When the parsed SQL has to be commented out, the flag later discards the rebuilt
                // statement even though the transformation succeeded.
                isAnalyzed = RemoveOrCommentStatManager.Instance.HasToBeCommentedOut(parsedAst);
                replacement = T12Utils.AddSemicolonToString(replacement);

                var execImmediate = Sql.ExecuteImmediate();
                var execBodyExpr = Sql.LiteralExpr(Sql.NlString(replacement));

                if (Decorations.WasAnalyzedForDynamicSql(ctx))
                {
                    EmbeddedSqlEwiHarvester.HarvestAndStamp(parsedAst as ICompound, execBodyExpr, ctx.ItemInstance);
                }

                result = Sql.Execute(execImmediate, Sql.ExecuteBodyExpr(execBodyExpr));
            }

            // Reverts to the original node and attaches a SqlTransformFail decoration instead of
            // emitting the transformed SQL.
            if (isAnalyzed)
            {
                result = node;
                EwiProcessor.AddEwiDecoration(result, ctx, IssueName.SqlTransformFail);
            }

            TdDynamicSqlUsagesHelper.AddWarning((ICompound)ctx.OriginalNode, result, ctx);
            MissingDependenciesHelper?.CheckForMissingDependencies(result, ctx);
            ctx.Visitor.SkipChildren();

            // Returns true on every path past the early return, including when the result is the
            // unchanged original node.
            return true;
        }
    }
}
