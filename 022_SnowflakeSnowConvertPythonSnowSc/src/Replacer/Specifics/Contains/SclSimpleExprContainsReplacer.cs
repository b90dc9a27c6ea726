using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Scala.AST;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Contains;

/// <summary>
/// Replacer for simple expressions that use the contains() method from Spark's Column.
/// Converts Spark's Column.contains() method to Snowpark's functions.contains() equivalent.
/// This handles cases where Column.contains() is followed by other method calls in the expression chain.
/// </summary>
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclSimpleExprContainsReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
{
    /// <summary>
    /// Priority for this replacer. Higher priority than normal method invocation replacements
    /// to ensure it takes precedence over other replacers when processing contains() calls.
    /// </summary>
    public override int Priority => 10;

    /// <summary>
    /// Determines if this expression contains a Spark Column.contains() method call.
    /// </summary>
    /// <param name="node">The simple expression to check</param>
    /// <param name="context">The replacer context containing symbol information</param>
    /// <returns>True if the expression contains Column.contains(), false otherwise</returns>
    protected override bool ShouldTransform(SclSimpleExpr node, IPySclReplacerContext context)
    {
        // Iterate through all tail expressions (method calls, property access, etc.)
        foreach (var tail in node.TailExpr)
        {
            // Check if this tail expression represents the Spark Column.contains method
            var symbol = context.SclSymbolResolver.GetSymbolWithParent(tail, node); 
            // The match is a substring test on the full symbol name, so any symbol whose name
            // embeds this signature also qualifies.
            if (symbol != null 
                && symbol.FullName.Contains("org.apache.spark.sql.Column.contains(scala.Any)"))
            {
                // One matching tail is enough; the remaining tails are not inspected.
                return true;
            }
        }
        
        // Reached for an empty tail list or when no tail resolves to the Spark signature, leaving
        // the node to other replacers.
        return false;
    }

    /// <summary>
    /// Transforms a Spark Column.contains() expression to its Snowpark equivalent.
    /// Converts from Spark's "column.contains(value)" to Snowpark's "functions.contains(column, value)".
    /// </summary>
    /// <param name="node">The expression to transform</param>
    /// <param name="context">The replacer context</param>
    /// <param name="originalNode">The original unmodified node</param>
    /// <param name="result">The transformed expression</param>
    /// <returns>Always returns true as this transformation always succeeds</returns>
    protected override bool Transform(SclSimpleExpr node, 
        IPySclReplacerContext context, 
        SclSimpleExpr originalNode, 
        out SclSimpleExpr result)
    {
        // Extract the contains() method call and its arguments
        var containsNode = node.TailExpr.OfType<SclTailCallFunction>()
            .FirstOrDefault(tail => context.SclSymbolResolver.GetSymbolWithParent(tail, node)?.FullName
                .Contains("org.apache.spark.sql.Column.contains(scala.Any)") == true);
        // The receiver, with the tails before contains, becomes the column argument.
        var receiver = GetReceiverAsExpr(node, containsNode);
        // The rewrite reads the call tail that resolves to the Spark contains() signature.
        var containsArgument = SclContainsReplacerUtils.GetContainsCurrentArgumentAsColumnType(containsNode, context);
        
        // Create new Snowpark contains() arguments: functions.contains(column, value)
        var newTailExprArguments = GetNewContainsArgument(containsNode, receiver, containsArgument);
        
        // Replace the method call with functions.contains()
        var newId = GetNewContainsId();

        // Keeps the node shape but swaps the head for the functions path and the tails up to the
        // contains() call for the single two-argument call; tails after that call are kept.
        result = node.Copy(newId, newTailExprArguments
            .Concat(node.TailExpr.SkipWhile(tail => !ReferenceEquals(tail, containsNode)).Skip(1))
            .ToArray());
        return true; // Transformation always succeeds
    }

    /// <summary>
    /// The receiver of contains(), with the tails before it, as the first argument to the
    /// Snowpark contains() function.
    /// </summary>
    private SclExpr GetReceiverAsExpr(SclSimpleExpr node, SclTailExpr containsNode)
    {
        return SclReplacerUtils.ToExpr(node.Copy(node.SingleExpr, node.TailExpr.TakeWhile(tail => tail != containsNode).ToArray()));
    }

    /// <summary>
    /// Creates the new argument for the Snowpark contains() function.
    /// Combines the column and value arguments into a parenthesized expression tail.
    /// </summary>
    /// <param name="containsNode">The original contains() method call</param>
    /// <param name="firstArgument">The column expression (left operand)</param>
    /// <param name="secondArgument">The value to search for (right operand)</param>
    /// <returns>Array containing the new argument tail expression for functions.contains()</returns>
    private SclTailExpr[] GetNewContainsArgument(SclTailCallFunction containsNode, 
        SclExpr firstArgument, 
        SclExpr secondArgument)
    {
        // The original call node is passed along so the new argument can be built from it, with
        // the column first and the searched value second.
        var arg = SclContainsReplacerUtils.GenerateNewContainsArgument(containsNode, 
            firstArgument, 
            secondArgument);

        // A single argument tail, so the output reads as one call with two arguments.
        return [Scl.TailExprArgumentExprs(arg)];
    }

    /// <summary>
    /// Creates the new single expression path for the Snowpark contains() function.
    /// Generates the full qualified path: com.snowflake.snowpark.functions.contains
    /// </summary>
    /// <returns>SclSingleExprPath representing the functions.contains() method</returns>
    private SclSingleExprPath GetNewContainsId()
    {
        // The whole dotted name is one path segment rather than one segment per package.
        var packages = new List<SclPath1>
        {
            Scl.Path1Id("com.snowflake.snowpark.functions.contains"),
        };
        // Becomes the head identifier of the copied expression.
        return Scl.SingleExprPath(Scl.Path(new Sequence<SclPath1, SclDot>(packages)));
    }
}
