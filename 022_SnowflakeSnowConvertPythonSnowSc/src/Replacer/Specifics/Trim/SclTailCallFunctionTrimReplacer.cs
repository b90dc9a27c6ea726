/*
 * Rewrites arguments of `trim`, `rtrim` and `ltrim` calls from `org.apache.spark.sql.functions`. A
 * call qualifies only if its short name is one of the three and its resolved symbol exactly equals
 * the Column-only or Column-plus-String overload. A one-argument `trim` gains a second argument,
 * `lit("")`. Any two-argument call has its second argument pretty-printed, stripped of double
 * quotes, and re-emitted inside `lit(...)`. One-argument `rtrim` and `ltrim` keep their first
 * argument list, though the node is still copied. Argument lists are rebuilt from a `ToList` copy,
 * so the original expression list is not modified.
 */
using Zenletia.Common.Tools.Composition; 
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Trim
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class SclTailCallFunctionTrimReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
    {
        /// <summary>
        /// Filled in by `string.Format` with the short name; for example, `trim` yields
        /// `org.apache.spark.sql.functions.trim(org.apache.spark.sql.Column)`.
        /// </summary>
        private const string TemplateFullNameOneArgument = "org.apache.spark.sql.functions.{0}(org.apache.spark.sql.Column)";
        private const string TemplateFullNameTwoArguments = "org.apache.spark.sql.functions.{0}(org.apache.spark.sql.Column,scala.String)";
        private const string TrimShortName = "trim";
        private const string RtrimShortName = "rtrim";
        private const string LtrimShortName = "ltrim";
        private const string Lit = "lit";

        public override int Priority => 7;

        protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext context)
        {
            var name = node.Id.GetName();

            return CheckFullName(node, context, name);
        }

        protected override bool Transform(SclTailCallFunction node, IPySclReplacerContext context, SclTailCallFunction originalNode, out SclTailCallFunction result)
        {
            result = GetTrimFunction(node);

            return true;
        }

        private bool CheckFullName(SclTailCallFunction node, IPySclReplacerContext context, string name)
        {
            // The cheap name check runs first, so the symbol resolver is consulted only for the
            // three trim names.
            if (!CheckName(name)) return false;

            var symbol = context.SclSymbolResolver.GetSymbol(node);
            if (symbol == null) return false;

            var fullnameOneArg = GenerateFullNameOneArgument(name);
            var fullnameTwoArg = GenerateFullNameTwoArgument(name);

            // Exact string comparison: any other overload of these functions is not transformed.
            return symbol.FullName.Equals(fullnameOneArg) || symbol.FullName.Equals(fullnameTwoArg);
        }

        private bool CheckName(string name)
        {
            if (string.IsNullOrEmpty(name)) return false;

            return name.Equals(TrimShortName) || name.Equals(RtrimShortName) || name.Equals(LtrimShortName);
        }

        private SclTailCallFunction GetTrimFunction(SclTailCallFunction node)
        {
            var functionName = node.Id.GetName();
            // The count comes from casting the first argument list to `SclParArgumentExprs`.
            var numberOfArguments = GetArgumentsQuantity(node);
            var arguments = node.Arguments.First;

            // Only `trim` gets the extra argument; one-argument `rtrim` and `ltrim` fall through
            // with `node.Arguments.First` unchanged.
            if (functionName.Equals(TrimShortName) && numberOfArguments == 1)
            {
                arguments = GenerateOneArgumentCase(node.Arguments.FirstOrDefault());
            }

            if (numberOfArguments == 2)
            {
                arguments = GenerateTwoArgumentCase(node.Arguments.FirstOrDefault());
            }

            // The copy keeps only this one argument list.
            return node.Copy(arguments: new List<SclArgumentExprs> { arguments });
        }

        private int GetArgumentsQuantity(SclTailCallFunction node)
        {
            var args = node.Arguments.FirstOrDefault() as SclParArgumentExprs;
            return args.Exprs.Value.Exprs.Count;
        }

        private SclArgumentExprs GenerateOneArgumentCase(SclArgumentExprs arguments)
        {
            // A `lit` call with an empty literal becomes the appended second argument.
            var arg2 = GenerateParArgumentLit("");
            var arg = GetArgumentExprs(arguments);
            arg.Add(arg2);
            return SclEmit.Instance.ParArgumentExprs(SclEmit.Instance.Exprs(arg));

        }

        private SclArgumentExprs GenerateTwoArgumentCase(SclArgumentExprs arguments)
        {
            var arg = GetArgumentExprs(arguments);
            // The whole printed text is used, and every double quote is removed, not just the
            // outer ones; for example, a printed `"ab"` becomes `ab` before being wrapped as
            // `lit(ab)`-style output via `GenerateParArgumentLit`.
            var charPrinted = CommentUtils.PrettyPrint(arg[1]);
            var cleanChar = charPrinted.Replace("\"", string.Empty);
            arg[1] = GenerateParArgumentLit(cleanChar);
            return SclEmit.Instance.ParArgumentExprs(SclEmit.Instance.Exprs(arg));
        }

        private List<SclExpr> GetArgumentExprs(SclArgumentExprs args)
        {
            var exprs = (args as SclParArgumentExprs).Exprs;
            return exprs.Value.Exprs.ToList();
        }

        private SclParArgumentExprs GenerateParArgument(string literal = "")
        {
            var expr = SclReplacerUtils.CreateExprWithLiteral(literal);
            return SclReplacerUtils.SclParArgumentExprs(expr);
        }


        /// <summary>
        /// Builds a simple expression whose path is `lit` with one parenthesized tail holding the
        /// literal argument, then converts it to `SclExpr`.
        /// </summary>
        private SclExpr GenerateParArgumentLit(string literal = "")
        {
            var path = SclReplacerUtils.CreateSingleExprPath(Lit);
            var arg = GenerateParArgument(literal);
            var tailExprArgumentExprs = SclEmit.Instance.TailExprArgumentExprs(arg);
            return SclReplacerUtils.ToExpr(SclEmit.Instance.SimpleExpr(path, new SclTailExpr[] { tailExprArgumentExprs }));
        }

        private string GenerateFullNameOneArgument(string functionName)
        {
            return string.Format(TemplateFullNameOneArgument, functionName);
        }

        private string GenerateFullNameTwoArgument(string functionName)
        {
            return string.Format(TemplateFullNameTwoArguments, functionName);
        }
    }
}
