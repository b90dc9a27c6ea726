/*
 * Rewrites a Spark struct(...) call whose arguments all end in .as(name) into an object_construct
 * call with alternating key and value arguments. ShouldTransform checks each trailing as call
 * against the symbol table. Transform then renames the callee and expands each argument into a lit
 * key followed by the column expression without its alias.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.ObjectConstruct;

/// <summary>
/// Scala replacer for a <see cref="SclTailCallFunction" />
/// that validate the syntax struct(col1, col2, method(“newName”, col3))
/// and transform this into function OBJECT_CONSTRUCT(‘newName’, col3)
/// </summary>
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclTailCallFunctionObjectConstructReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
{
    private const string StructFunctionFullName = "org.apache.spark.sql.functions.struct(_Seq*[org.apache.spark.sql.Column])";
    private const string AsFunctionFullName = "org.apache.spark.sql.Column.as(scala.String)";
    private const string AsFunctionName = "as";
    private const string LitFunctionName = "lit";
    private const string ObjectStructFuncName = "object_construct";

    public override int Priority => 3;

    protected override bool ShouldTransform(SclTailCallFunction node, PySclReplacerContext context)
    {
        var symbol = context.SclSymbolResolver.GetSymbol(node);

        if (symbol is null)
        {
            return false;
        }

        var isStructFunction = symbol.FullName.Equals(StructFunctionFullName);

        // Only the first argument list is checked. With no argument list at all, FirstOrDefault
        // yields null, which fails the type test in IsSupportedPattern and rejects the node.
        var isSupportedPattern = IsSupportedPattern(node.Arguments.FirstOrDefault()!, context);

        return isStructFunction && isSupportedPattern;
    }

    protected override bool Transform(SclTailCallFunction node, PySclReplacerContext context, SclTailCallFunction originalNode, out SclTailCallFunction result)
    {
        var structPath = SclReplacerUtils.CreatePath1(ObjectStructFuncName);
        var newArguments = TransformArgs(node.Arguments.FirstOrDefault()!);

        // The copy keeps the node's other parts but carries exactly one argument list, the
        // rewritten first one.
        result = node.Copy(id: structPath, arguments: new List<SclArgumentExprs> { newArguments });

        return true;
    }

    private bool IsSupportedPattern(SclArgumentExprs argumentsExpr, IPySclReplacerContext context)
    {
        // Unparenthesized arguments, or parentheses without expressions, are not supported.
        if (argumentsExpr is not SclParArgumentExprs parArguments || !parArguments.Exprs.HasValue)
        {
            return false;
        }
        return parArguments.Exprs.Value.Exprs.All(expr => HasAsFunction(expr, context));
    }

    private bool HasAsFunction(SclExpr expr, IPySclReplacerContext context)
    {
        // The first simple expression among the argument's descendants is taken as the aliased
        // column. For col("a").as("x"), its tail ends in as("x").
        var lastTailExpr = expr.Descendants(false).OfType<SclSimpleExprBase>().FirstOrDefault();

        if (lastTailExpr == null || !lastTailExpr.TailExpr.Any())
        {
            return false;
        }

        if (lastTailExpr.TailExpr.Last() is not SclTailCallFunction tailFunction)
        {
            return false;
        }

        // The call is resolved together with its owning expression, so only Column.as with a
        // String argument qualifies, not just any method named as.
        return context.SclSymbolResolver.GetSymbolWithParent(tailFunction, lastTailExpr)?.FullName.Equals(AsFunctionFullName) == true;
    }

    private SclArgumentExprs TransformArgs(SclArgumentExprs args)
    {
        var parArgs = (args as SclParArgumentExprs)!;
        if (parArgs.Exprs.HasValue)
        {
            // SelectMany flattens the pairs, so struct(col("a").as("x"), col("b").as("y")) gets
            // the arguments lit("x"), col("a"), lit("y"), col("b"). Expressions without an as call
            // pass through unchanged.
            var expressions = parArgs.Exprs.Value.Exprs.SelectMany(x => CreateParam(x)).ToList();
            return parArgs.Copy(parArgs.Exprs.Value.Copy(expressions));
        }

        return args;
    }

    private IEnumerable<SclExpr> CreateParam(SclExpr expr)
    {
        var lastTailExpr = expr.Descendants(false).OfType<SclSimpleExprBase>().FirstOrDefault();

        IEnumerable<SclExpr> result = new[] { expr };

        if (lastTailExpr != null && lastTailExpr.TailExpr.Any() && lastTailExpr.TailExpr.Last() is SclTailCallFunction tailFunction && tailFunction.Id.GetName() == AsFunctionName)
        {
            var litCallFunction = SclReplacerUtils.CreateCallFunctionExpr(LitFunctionName, ((SclTailCallFunction)lastTailExpr.TailExpr.Last()).Arguments.FirstOrDefault()!);

            // Dropping the last tail element removes the as call, leaving col("a") from
            // col("a").as("x").
            var firstTailExpr = lastTailExpr.Copy(lastTailExpr.TailExpr.Take(lastTailExpr.TailExpr.Count - 1).ToList());

            return new[] { litCallFunction.ToExpr(), firstTailExpr.ToExpr() };
        }

        return result;
    }
}
