/*
 * Turns a BigQuery routine body whose expression is a name or a quoted string literal into a
 * string body. A node qualifies when at least one such expression is present. The replacement
 * strips quoting from the literal text. Unless the CREATE FUNCTION holding it declares Python, the
 * result also gets the BQEwi406 EWI.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.BQToSnow.CreateFunction
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQRoutineBodyDefinitionReplacer : BaseReplaceAstDelegate<SqlRoutineBodyDefinition, SqlRoutineBody, BQToSnowContext>
    {
        protected override bool IsApplicable(SqlRoutineBodyDefinition node, BQToSnowContext ctx)
        {
            if (node.RoutineOptions is BQRoutineBodyExpr body)
            {
                // Only BQRoutineBodyExpr options qualify; any other option type leaves the node
                // untouched.
                return HasStringLiteralBody(body.Expr);
            }
            return false;
        }

        protected override bool Replace(SqlRoutineBodyDefinition node, BQToSnowContext ctx, out SqlRoutineBody result)
        {
            result = GetRoutineBody(node);
            // The Python check looks at ctx.Parent, so it only recognizes a body that sits
            // directly under the CREATE FUNCTION.
            if (!IsPythonFunction(ctx)) EwiProcessor.AddEwiDecoration(result, ctx, IssueName.BQEwi406_UdfBodyNotSupported);

            return true;
        }

        protected override void BeforeChildren(SqlRoutineBodyDefinition node, BQToSnowContext ctx)
        {
            // Passing false keeps the visitor from skipping this node's children before the base
            // hook runs.
            ctx.Visitor.SkipChildren(false);
            base.BeforeChildren(node, ctx);
        }

        private static SqlRoutineBody GetRoutineBody(SqlRoutineBodyDefinition node)
        {
            // Starts as the input node, which is returned as-is when no expression matches; each
            // matching expression reassigns it, so the last match wins.
            SqlRoutineBody routineBody = node;
            (node.RoutineOptions as BQRoutineBodyExpr).Expr.ForEach((expr, _) =>
            {
                if (expr is SqlSingleNameExpr nameExpr)
                {
                    // Quotes around an identifier-style body are removed from both ends, so "abc"
                    // becomes abc.
                    var name = nameExpr.Name.Text.Trim('"');
                    routineBody = Sf.AsStringBody(Sf.ProcedureBodyString(name));
                }
                else if (expr is BQRawStringLiteralExpr rawString)
                {
                    var literal = rawString.LiteralValue.Text;
                    // Trim removes every leading and trailing 'r' or 'R', then quotes, so a body that
                    // starts or ends with the letter r also loses it.
                    literal = literal.Trim('r', 'R');
                    literal = literal.Trim('\"');
                    literal = literal.Trim('\'');
                    routineBody = Sf.AsStringBody(Sf.ProcedureBodyString(literal));
                }
                else if (expr is BQMultipleQuotesLiteralExpr multipleQuotesLiteral)
                {
                    var literal = multipleQuotesLiteral.LiteralValue.Text;
                    // The opening quote character decides whether single or double quotes are
                    // trimmed around a multi-quote literal.
                    literal = literal.Trim(literal.StartsWith("'") ? '\'' : '\"');
                    routineBody = Sf.AsStringBody(Sf.ProcedureBodyString(literal));
                }

            });
            return routineBody;
        }

        private static bool IsPythonFunction(BQToSnowContext ctx)
        {
            if (ctx.Parent is SqlCreateFunction createFunction)
            {
                // A missing language clause yields null, which fails the type test and counts as
                // not Python.
                return createFunction.LanguageClause?.LanguageName is BQPythonLanguage;
            }

            return false;
        }

        private bool HasStringLiteralBody(Sequence<SqlExpr> seqExpr)
        {
            bool HaStringLiteral(SqlExpr expr)
            {
                // These three kinds are exactly the ones GetRoutineBody converts.
                return expr is SqlSingleNameExpr || expr is BQMultipleQuotesLiteralExpr || expr is BQRawStringLiteralExpr;
            }

            return seqExpr.Any(HaStringLiteral);
        }
    }
}
