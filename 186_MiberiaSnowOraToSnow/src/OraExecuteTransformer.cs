/*
 * Translates an Oracle EXECUTE IMMEDIATE whose body is an expression into a JavaScript call to
 * EXEC. BeforeChildren builds a dynamic-SQL transformer over the body and stores it in the local
 * context, so it must run before Transform. Transform sorts the children's postfix results into
 * body, USING, INTO and interpolated pieces, then picks the body and builds the call. Transforming
 * the body here also records whether the SQL parsed and whether the output must be commented out,
 * which CheckStatementParsed reads to emit either a live statement or a commented one with an
 * issue marker.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Ora.Sql.Ast;
using static Miberia.Snow.Common.Decorations;
using static Miberia.Snow.Common.Delegates.BasePostfixTransformAstDelegate<Miberia.AnsiSql.AST.SqlExecute, Miberia.Snow.OraToSnow.OraToJsContext, Miberia.Snow.OraToSnow.OraExecuteTransformerLocalContext>;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Js", typeof(IExtensibleAstDelegate))]
    public class OraExecuteTransformer : OraBaseTransformAstDelegate<SqlExecute, OraToJsContext, OraExecuteTransformerLocalContext>
    {
        private readonly JSEmit js = JSEmit.Instance;
        private const string IssueParam = "THIS EXECUTE IMMEDIATE CASE";
        private const string IssueStatement = "THIS STATEMENT";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override ICompound DefaultValue => JSDefaults.DefaultStatement;

        protected override bool IsApplicable(SqlExecute delegator, OraToJsContext context, out OraExecuteTransformerLocalContext localCtx)
        {
            localCtx = default;
            return delegator.ExecuteBody is SqlExecuteBodyExpr;
        }

        protected override void BeforeChildren(SqlExecute node, OraToJsContext ctx, ref OraExecuteTransformerLocalContext localCtx)
        {
            var embeddedTransformer = new OraEmbeddedTransformer<OraToJsContext>(ctx);
            var dynamicSqlTransformer = new OraDynamicSqlTransformer(((SqlExecuteBodyExpr)node.ExecuteBody).Expr, ctx, EwiProcessor, embeddedTransformer);

            localCtx.DynamicSqlTransformer = dynamicSqlTransformer;
            // Collects the interpolated expressions inside the dynamic SQL up front, before the
            // children are transformed.
            localCtx.DynamicSqlTransformer.ExecuteInterpolatedExpressionsCollector<CollectDynamicOraInfoContext>();
        }

        protected override bool Transform(SqlExecute node, ref PostfixResult postfixResult, OraToJsContext context, ref OraExecuteTransformerLocalContext localContext, out ICompound result)
        {
            var comments = node.CopyNodeComments();

            var hasInto = node.ExecuteBody.IntoClause != null;

            JSSingleAccess bodyName = null;
            JSExpr usingArgs = null;
            JSArrayLiteral intoArgs = null;
            var interpolatedExprs = new Dictionary<string, JSExpr>();

            JSTemplateLiteral transformedBody = null;

            // Child results are told apart by node type: a single access is used as the body by
            // name, an object literal is an INTO record target, and a template literal is an
            // already transformed body. Other expressions are kept only when decorated as
            // interpolated.
            for (int counter = 0; counter < postfixResult.Count; counter++)
            {
                var actualValue = postfixResult[counter];

                switch (actualValue)
                {
                    case JSSingleAccess jsSingleAccess:
                        {
                            bodyName = jsSingleAccess;
                            break;
                        }

                    case JSObjectLiteral jsObject:
                        {
                            usingArgs = jsObject;
                            break;
                        }

                    case JSArrayLiteral jsArray:
                        {
                            // With INTO present, the first array seen while usingArgs is still
                            // empty goes into usingArgs and any later array into intoArgs; without
                            // INTO, every array goes into intoArgs. CreateExecCall receives
                            // intoArgs as its using array and usingArgs as its into value, so the
                            // stored names and the parameter names are crossed.
                            if (hasInto && usingArgs == null)
                            {
                                usingArgs = jsArray;
                            }
                            else
                            {
                                intoArgs = jsArray;
                            }
                            break;
                        }

                    case JSTemplateLiteral template:
                        {
                            transformedBody = template;
                            break;
                        }

                    // Placed last so that the more specific literal cases above, which are also
                    // JSExprs, match first.
                    case JSExpr actualNode:
                        {
                            if (IsInterpolatedExpression(actualNode, context, out var key))
                            {
                                // Dictionary.Add throws if two interpolated expressions carry the
                                // same key.
                                interpolatedExprs.Add(key, actualNode);
                            }
                            break;
                        }
                }
            }

            // When this holds, the sorted results are discarded: BULK COLLECT INTO or a dynamic
            // clause yields an empty statement carrying the not-transformed issue.
            if (IsPendingCaseEwiNeeded(node.ExecuteBody as SqlExecuteBodyExpr))
            {
                result = ToJsCommentUtils.GenerateEmptyStatWithEwi(node, IssueName.GenericNotTransformedIssue, context, new[] { IssueParam });
                return true;
            }

            var expressionBody = GetTransformedExprBody(bodyName, transformedBody, (SqlExecuteBodyExpr)node.ExecuteBody, context, ref localContext, interpolatedExprs);
            var resultExpr = CreateExecCall(expressionBody, intoArgs, usingArgs);

            result = CheckStatementParsed(node, context, ref localContext, resultExpr, comments);

            return true;
        }

        private JSExpr GetTransformedExprBody(JSExpr bodyName, JSTemplateLiteral transformedBody, SqlExecuteBodyExpr body, OraToJsContext context, ref OraExecuteTransformerLocalContext localContext, Dictionary<string, JSExpr> interpolatedExprs)
        {
            // A single-access body wins over a template literal. Only when neither exists is the
            // dynamic SQL transformed, and in this class that is the only path that sets
            // StmtParsed and ShouldBeCommented.
            return bodyName ?? (transformedBody ?? TransformDynamicSql(body.Expr, context, ref localContext, interpolatedExprs));
        }

        private JSExpr CreateExecCall(JSExpr execStat, JSArrayLiteral usingArguments, JSExpr intoArguments)
        {
            // For example, a body and a USING array give EXEC(sql, [x]). An INTO object literal is
            // appended as a further argument, giving EXEC(sql, [x], { rec: v_rec }).
            var items = new List<JSExpr>()
            {
                execStat
            };

            if (usingArguments != null)
            {
                items.Add(usingArguments);
            }
            if (intoArguments is JSObjectLiteral jsObject)
            {
                items.Add(jsObject);
            }

            var exprList = Js.ArgList(items);
            var functionObj = Js.SingleAccess("EXEC");

            var jsCall = Js.Call(functionObj, exprList);

            //if we are dealing with a JsArray, it means we are doing into, but if we have now a object
            // we should change to use if and set the variables required

            if (intoArguments is JSArrayLiteral intoArray)
            {
                // An INTO array becomes the target of a destructuring assignment, so INTO a, b
                // gives [a, b] = EXEC(sql, [x]).
                return Js.Assign(intoArray, jsCall);
            }

            return jsCall;
        }

        private JSStat CheckStatementParsed(SqlExecute node, OraToJsContext context, ref OraExecuteTransformerLocalContext localContext, JSExpr expression, Dictionary<CommentPos, List<IComment>> comments)
        {
            if (!localContext.ShouldBeCommented)
            {
                return Js.ExpressionStat(expression).AddOriginalComments(comments);
            }

            // When the output is commented, the pretty-printed call is attached as a block comment
            // above an empty statement that keeps the node's original comments.
            var emptyStat = Js.EmptyStat().AddOriginalComments(comments);

            var commentedStat = NodeCommentsUtils.ApplyBlockCommentToNodeAbove(CommonUtils.PrettyPrint(expression, context.CurrentFileLocator), emptyStat);

            if (!localContext.StmtParsed)
            {
                // An unparsed body also gets the transformed-with-issue marker; when EwiProcessor
                // is null, no marker is added.
                EwiProcessor?.AddEwiDecoration(commentedStat, node, context, IssueName.GenericTransformedWithIssue, CommentPos.Above, IssueStatement);
            }

            return commentedStat;
        }

        private bool IsPendingCaseEwiNeeded(SqlExecuteBodyExpr node)
        {
            var isStaticExec = node?.IntoClause?.Into is OraPlBulkCollectIntoClause;
            var isDynamicExec = node.DynamicClause() != null;
            return isStaticExec || isDynamicExec;
        }

        private JSExpr TransformDynamicSql(SqlExpr dynamicSqlStmt, OraToJsContext ctx, ref OraExecuteTransformerLocalContext localCtx, Dictionary<string, JSExpr> interpolatedExprs)
        {
            // Unwraps nested parentheses, keeping only the first inner expression, so a
            // parenthesized concatenation is still recognised below.
            while (dynamicSqlStmt is SqlParenthesizedExpr parenthesized)
            {
                dynamicSqlStmt = parenthesized.Expr?.First;
            }

            var transformed = localCtx.DynamicSqlTransformer.TryTransform(out JSTemplateLiteral transformedJsExpr, out IAst parsingRes, interpolatedExprs, true);
            // A concatenation that failed to transform fully but still produced a template literal
            // counts as transformed.
            if (!transformed && dynamicSqlStmt is SqlConcatenation && transformedJsExpr != null)
            {
                transformed = true;
            }

            localCtx.StmtParsed = parsingRes != null;
            // Output is commented when the transform failed, when nothing parsed, or when the
            // first parsed statement is itself commented.
            localCtx.ShouldBeCommented = !transformed || ShouldBeCommented(parsingRes, ctx);

            return transformedJsExpr;
        }

        private bool ShouldBeCommented(IAst ast, OraToJsContext ctx)
        {
            if (ast == null)
            {
                return true;
            }

            // Any parse result other than a compilation unit leaves the statement uncommented.
            return ast is SqlCompilationUnit compilationUnit && compilationUnit.Statements.First.IsCommented(ctx.ItemInstance);
        }

        private bool IsInterpolatedExpression(JSExpr expr, OraToJsContext context, out string expressionKey)
        {
            // An expression counts as interpolated only if its interpolated-expression decoration
            // is non-empty, and that value becomes its dictionary key.
            expressionKey = Decorations.GetDecorationInterpolatedExpression(expr, context.ItemInstance);
            return !string.IsNullOrEmpty(expressionKey);
        }
    }
}
