/*
 * Removes the type ascription from the single argument of a Spark `select` or `sort` call.
 * `ShouldTransform` resolves the call against its parent expression and normalizes the symbol
 * name. It accepts the call only if that name is one of four Column-varargs signatures and the
 * call has exactly one argument carrying a postfix ascription. `Transform` then rebuilds the
 * argument list around the expression that sat before the ascription. Its casts rely on
 * `ShouldTransform` having already confirmed that shape.
 */
using Zenletia.Common.Tools.Composition; 
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.SymbolTable;
using System;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclTypeAscriptionReplacer: SclReplacer<SclTailCallFunction, SclTailCallFunction>
    {
        /// <summary>
        /// Compared exactly against the normalized symbol name, so only these DataFrame and
        /// Dataset[T] overloads of `select` and `sort` qualify.
        /// </summary>
        static private readonly string[] ExpectedFullNames = new string[] { "org.apache.spark.sql.DataFrame.select(_Seq*[org.apache.spark.sql.Column])", "org.apache.spark.sql.Dataset[T].select(_Seq*[org.apache.spark.sql.Column])",
            "org.apache.spark.sql.DataFrame.sort(_Seq*[org.apache.spark.sql.Column])", "org.apache.spark.sql.Dataset[T].sort(_Seq*[org.apache.spark.sql.Column])" };

        public override int Priority => 17;

        protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext context)
        {
            var parent = context.ReplaceContext.Parent as SclSimpleExprBase;
            // `Parent` is null when it is not a `SclSimpleExprBase`; `syml` may also be null,
            // which leaves `fq` unmatched.
            var syml = context.SclSymbolResolver.GetSymbolWithParent(node, parent);
            var fq = SclReplacerUtils.NormalizeGenericFullName(syml?.FullName, false);
            if (!ExpectedFullNames.Contains(fq)) return false;
            var args = SclReplacerUtils.GetTailCallFunctionArguments(node);
            // Calls with zero arguments or with several are left unchanged.
            if (args.Length != 1) return false;
            var arg0 = args[0];
            var a0Ja = SclReplacerUtils.GetPostfixAscriptionNode(arg0);
            if (a0Ja == null) return false;
            return true;
        }

        protected override bool Transform(SclTailCallFunction node, IPySclReplacerContext context, SclTailCallFunction originalNode, out SclTailCallFunction result)
        {
            var args = node.Arguments.First as SclParArgumentExprs;
            var exprs = args.Exprs.Value;
            var expr0 = exprs.Exprs[0] as SclExprExpr1;
            var expr0Ja = expr0.Expr as SclExpr1PostfixAscription;

            // Only the first expression is rebuilt: wrapping the ascription's inner postfix
            // expression in a plain `Expr1PostfixExpr` drops the ascription, while the outer Expr1
            // and the argument list are copied.
            var newExprs = exprs.Copy(new SclExpr[] { expr0.Copy(expr: Scl.Expr1PostfixExpr(expr0Ja.PostfixExpr)) });
            var newArgs = args.Copy(newExprs);

            result = node.Copy(arguments: new[] { newArgs });
            return true;
        }
    }
}
