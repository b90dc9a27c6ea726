/*
 * Rewrites a call to Spark's functions.struct whose arguments are all aliased columns into a call
 * to object_construct with alternating name and value arguments. ShouldTransform checks the
 * resolved struct signature and checks that every expression in the first argument list ends in a
 * Column.as(String) call. Transform then rebuilds that list through TransformArgs and CreateParam.
 * For example, struct(col("a").as("x"), col("b").as("y")) becomes object_construct(lit("x"),
 * col("a"), lit("y"), col("b")).
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.SymbolTable;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.ObjectConstruct
{
    [Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class SclTailCallFunctionObjectConstructReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
    {
        private const string StructFunctionFullName = "org.apache.spark.sql.functions.struct(_Seq*[org.apache.spark.sql.Column])";
        private const string AsFunctionFullName = "org.apache.spark.sql.Column.as(scala.String)";
        private const string AsFunctionName = "as";
        private const string LitFunctionName = "lit";
        private const string ObjectStructFuncName = "object_construct";

        public override int Priority => 3;

        protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext context)
        {
            var symbol = context.SclSymbolResolver.GetSymbol(node);
            if (symbol == null)
            {
                return false;
            }

            var hasStructFunction = symbol.FullName.Equals(StructFunctionFullName);
            var hasPattern = IsSupportedPattern(node.Arguments.FirstOrDefault(), context);
            return hasStructFunction && hasPattern;
        }

        protected override bool Transform(
            SclTailCallFunction node,
            IPySclReplacerContext context,
            SclTailCallFunction originalNode,
            out SclTailCallFunction result)
        {
            var functionObjectPath = SclReplacerUtils.CreatePath1(ObjectStructFuncName);
            var argumentsFunctionCall = TransformArgs(node.Arguments.FirstOrDefault());
            // Only the rebuilt first argument list is kept, and the function identifier is
            // replaced by a path naming object_construct.
            result = node.Copy(arguments: new List<SclArgumentExprs> { argumentsFunctionCall }, id: functionObjectPath);
            return true;
        }

        private bool IsSupportedPattern(SclArgumentExprs argumentsExpr, IPySclReplacerContext context)
        {
            if (argumentsExpr is not SclParArgumentExprs parArgumentExprs
                || !parArgumentExprs.Exprs.HasValue)
            {
                return false;
            }

            // An argument list that is present but holds no expressions passes All and so
            // qualifies. A missing list, or an argument form other than SclParArgumentExprs, does
            // not.
            return parArgumentExprs.Exprs.Value.Exprs.All(expr => HasAsFunction(expr, context));
        }

        private bool HasAsFunction(SclExpr expr, IPySclReplacerContext context)
        {
            // The simple expression examined is the first SclSimpleExprBase yielded by
            // Descendants(false), and its final tail element must be the as call.
            var lastNestedSimpleExprBase = expr.Descendants(false)
                .OfType<SclSimpleExprBase>().FirstOrDefault();

            if (lastNestedSimpleExprBase == null || !lastNestedSimpleExprBase.TailExpr.Any())
            {
                return false;
            }

            if (lastNestedSimpleExprBase.TailExpr.Last is not SclTailCallFunction lastFunctionInLast)
            {
                return false;
            }

            // The alias must resolve to Column.as(scala.String). An as call on another type, or
            // one the resolver cannot resolve, rejects the whole struct call.
            var symbol = context.SclSymbolResolver.GetSymbolWithParent(lastFunctionInLast, lastNestedSimpleExprBase);
            return symbol != null && symbol.FullName.Equals(AsFunctionFullName);
        }

        private SclArgumentExprs TransformArgs(SclArgumentExprs args)
        {
            var parametersArgs = args as SclParArgumentExprs;
            if (!parametersArgs.Exprs.HasValue)
            {
                return args;
            }

            // SelectMany flattens the one or two expressions that CreateParam returns for each
            // argument, so n aliased columns yield 2n arguments.
            var newExprs = parametersArgs.Exprs.Value.Exprs.SelectMany(CreateParam).ToList();
            return parametersArgs.Copy(
                new Option<SclExprs>(parametersArgs.Exprs.Value.Copy(newExprs)));
        }

        private IEnumerable<SclExpr> CreateParam(SclExpr expr)
        {
            var lastSimpleExprBase = expr.Descendants(false)
                .OfType<SclSimpleExprBase>().FirstOrDefault();

            // Expressions without a trailing call named as are passed through unchanged.
            IEnumerable<SclExpr> resultExprs = new[] { expr };

            if (lastSimpleExprBase != null
                && lastSimpleExprBase.TailExpr.Any()
                && lastSimpleExprBase.TailExpr.Last() is SclTailCallFunction callExpr
                && callExpr.Id.GetName() == AsFunctionName)
            {
                var secondToLastAsFunction = lastSimpleExprBase.TailExpr.Last() as SclTailCallFunction;
                // The first argument list of the as call, which holds the alias, becomes the
                // argument list of a new lit call.
                var literalFunction = SclReplacerUtils.CreateCallFunctionExpr(
                    LitFunctionName, secondToLastAsFunction.Arguments.FirstOrDefault());
                // Dropping the last tail element removes the .as(...) call and leaves the column
                // expression itself.
                SclSimpleExprBase updatedSimpleExpr = lastSimpleExprBase.Copy(lastSimpleExprBase.TailExpr
                    .Take(lastSimpleExprBase.TailExpr.Count - 1).ToList());
                resultExprs = new[]
                {
                    SclReplacerUtils.ToExpr(literalFunction),
                    SclReplacerUtils.ToExpr(updatedSimpleExpr)
                };
            }

            return resultExprs;
        }
    }
}
