/*
 * Exported for MEF composition, these helpers turn a SqlQuery node whose SQL text is a literal or
 * a concatenation into JavaScript statements added to a builder slot. The literal path runs the
 * text through the embedded SQL transformer and then does one of two things. It either comments
 * the node out with an issue or hands the resulting SQL to CreateJSStatementAndExecute. The
 * concatenation path turns the parts into a template assigned to a const named sql_stmt and
 * follows it with an exec call.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

using Zenletia.JavaScript.AST;

using Miberia.Snow.Constants;
using Miberia.Snow.Issues;

using Zenletia.Common.Tools;

namespace Miberia.Snow.T12ToSnow
{
    [Export]
    public class ExecuteInmediateUtils
    {
        /// <summary>
        /// Supplied by the MEF container through the importing constructor.
        /// </summary>
        private readonly IEwiProcessor ewiProcessor;

        [ImportingConstructor]
        public ExecuteInmediateUtils(IEwiProcessor ewiProcessor)
        {
            this.ewiProcessor = ewiProcessor;
        }

        /// <summary>
        /// The literal text is used unchanged when transformation fails; on success the transformed
        /// SQL, with a semicolon added, replaces it.
        /// </summary>
        public void TransformCallOrExecuteWithLiteralExpr(SqlQuery node, IBuilderSlot target, T12ToJsTransformerContext ctx, string literaExpr)
        {
            JSEmit emit = JSEmit.Instance;
            var transformer = new TdEmbeddedTransformer<T12ToJsTransformerContext>(ctx, node);
            string sqlableQueryStat = literaExpr;
            if (transformer.TryTransformEmbeddedSql(literaExpr, out var transformedSql, out var astOut, null, true, false))
            {
                // if it is transformed, we need to analize the transformed literal expr
                // statements that have to be commented out or removed get no new exec statement here
                if (RemoveOrCommentStatManager.Instance.HasToBeCommentedOut(astOut, true) || RemoveOrCommentStatManager.Instance.HasToBeRemoved(astOut))
                {
                    // Returning here leaves the node as commented-out JavaScript tagged with the
                    // SqlNonQueryStatExecute issue, and no execution statement is built for it.
                    ToJsCommentUtils.CommentOutJsNodeWithEwi(node, target, IssueName.SqlNonQueryStatExecute, ctx);
                    return;
                }
                else
                    sqlableQueryStat = T12Utils.AddSemicolonToString(transformedSql);
            }

            // Comments are cut from the node by reference and passed on separately to the
            // statement builder.
            var commentsRemoved = CommentUtils.CutNodeComments(ref node, EmbeddedCommentsBehavior.None, false, null);

            TdToJsTransformationUtilities.Instance.CreateJSStatementAndExecute(node, target, ctx, emit, sqlableQueryStat, commentsRemoved);
        }

        /// <summary>
        /// Adds nothing to target when the dynamic SQL transformer yields no template.
        /// </summary>
        public void TranformConcatenation(SqlQuery node, IBuilderSlot target, T12ToJsTransformerContext ctx, SqlConcatenation concat)
        {
            var transform = new TdEmbeddedTransformer<T12ToJsTransformerContext>(ctx, node);

            var transformer = new DynamicSqlTransformerToJs<T12ToJsTransformerContext, T12ToSnowReplacerContext> (
                concat,
                ctx,
                ctx.EwiManager,
                transform);
            // The returned success flag is not read; only whether a template came back decides
            // what is emitted.
            transformer.TryTransform<CollectDynamicTdInfoContext>(out var template, out var astOut, true);
            // If the concatenation could be turned into a template, the execute statement is created from it
            // and the comments above the node are moved to the javascript declaration.
            if (template is not null)
            {
                var commentAbove = CommentUtils.CutAboveComments(ref node, null);
                JSVarStat.Builder varStatBuilder = new JSVarStat.Builder { VarDeclarationKeyword = VarDeclarationKeyword.Const };
                var declaratorBuilder = varStatBuilder.DeclaratorsBuilder.AddWithFactory(JSVarDeclarator.Factory);
                declaratorBuilder.Name = (JSIdent)"sql_stmt";
                declaratorBuilder.GetInitBuilder(JSVarInit.Factory).SetExprBuilder(template);
                // Built with an empty string argument; the SQL text is emitted only in the
                // sql_stmt declaration.
                JSCall exec = TdExecHelperGenerator.Instance.CreateExecStatementExpression(string.Empty, false);
                List<string> strings = Miberia.Snow.Common.CommentUtils.FromCommentsToStrings(commentAbove);
                // The comments cut from above the node are attached to the const declaration, so
                // they stay in front of the generated code.
                CommentUtils.AddCommentsAboveWithSpace(varStatBuilder, JSLanguageServices.Instance, [.. strings]);
                target.AddWithBuilder<JSVarStat, JSVarStat.Builder>(varStatBuilder);
                // The declaration is added before the exec statement, so sql_stmt is already
                // initialized when the exec line runs; a const read before its declaration would
                // throw.
                target.Add(JSEmit.Instance.ExpressionStat(exec, true));
            }
        }
    }
}
