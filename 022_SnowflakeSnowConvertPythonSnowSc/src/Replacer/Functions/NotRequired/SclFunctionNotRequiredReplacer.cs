/*
 * Removes the null markers placed by SclPath1IdReplacer and the NotRequired
 * SclTailCallFunctionReplacer from a simple expression. ShouldTransform re-resolves the
 * expression's path ids and tail expressions to see whether any of them is a not-required name.
 * Transform then cuts the path at the first Path1IdNullNode and drops every
 * TailCallFunctionNullNode from the tail.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using SclReplacer = Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.SclReplacer<Snowflake.SnowConvert.Scala.AST.SclSimpleExpr, Snowflake.SnowConvert.Scala.AST.SclSimpleExpr>;
using SimpleExprPath = Snowflake.SnowConvert.Scala.AST.SclSingleExprPath;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Functions.NotRequired;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclFunctionNotRequiredReplacer : SclReplacer
{
    public override int Priority => 1;

    protected override bool ShouldTransform(SclSimpleExpr node, IPySclReplacerContext context)
    {
        var containsANotRequiredTailNode = HasANotRequiredTailNode(node, context);
        var containsANotRequiredPath1Node = HasANotRequiredPath1IdNode(node, context);

        // The non-short-circuit | runs both checks every time; either one being true is enough.
        return containsANotRequiredTailNode | containsANotRequiredPath1Node;
    }

    protected override bool Transform(SclSimpleExpr node, IPySclReplacerContext context, SclSimpleExpr originalNode,
        out SclSimpleExpr result)
    {
        // Only a path-shaped single expression is truncated. Any other single expression is kept,
        // and only its tail is filtered.
        if (node.SingleExpr is SimpleExprPath singleExpr)
        {
            var path = GetNewPaths(singleExpr.Path.Paths);
            // GetNewPaths truncates the path; for example, paths [a, marker, c] become [a].
            node = node.Copy(singleExpr: Scl.SingleExprPath(Scl.Path(path.ToList())));
        }

        // This runs on the possibly rebuilt node, so the result carries both the path and the tail
        // changes.
        var tailExprs = RemoveNullNodes(node.TailExpr);
        result = node.Copy(tailExpr: tailExprs.ToList());
        return true;
    }

    private bool HasANotRequiredTailNode(SclSimpleExpr node, IPySclReplacerContext context)
    {
        if (node.TailExpr.IsEmpty)
        {
            return false;
        }

        foreach (var tailExpr in node.TailExpr)
        {
            if (IsANotRequiredNode(tailExpr, node, context))
            {
                return true;
            }
        }

        return false;
    }

    private bool IsANotRequiredNode(SclTailExpr tailExpr, SclSimpleExpr node, IPySclReplacerContext context)
    {
        // Resolves the tail expression in the context of its enclosing expression and normalizes
        // the name with the false flag before the set lookup.
        var fullName = context.SclSymbolResolver.GetSymbolWithParent(tailExpr, node)?.FullName;
        var normalizedFullName = SclReplacerUtils.NormalizeGenericFullName(fullName, false);
        return SclReplacerUtils.NotRequiredTailExprFunctionsFullNames.Contains(normalizedFullName);
    }

    private bool HasANotRequiredPath1IdNode(SclSimpleExpr node, IPySclReplacerContext context)
    {
        // Only the first SclPath found among the single expression's descendants is checked; any
        // later paths are ignored.
        var path = node.SingleExpr.DescendentCompounds(false).OfType<SclPath>().FirstOrDefault();
        if (path == null)
        {
            return false;
        }

        foreach (var path1 in path.Paths)
        {
            if (IsANotRequiredNode(path1, path, context))
            {
                return true;
            }
        }

        return false;
    }

    private bool IsANotRequiredNode(SclPath1 path, SclPath parent, IPySclReplacerContext context)
    {
        // The as cast turns any element that is not an SclPath1Id into null before resolution. The
        // name must then equal the single NotRequiredFullName exactly.
        var fullName = context.SclSymbolResolver.GetSymbolWithParent(path as SclPath1Id, parent)?.FullName;
        return SclReplacerUtils.NotRequiredFullName.Equals(fullName);
    }

    private IEnumerable<SclPath1> GetNewPaths(IEnumerable<SclPath1> paths)
    {
        var oldPaths = paths.ToList();
        List<SclPath1> result = new();
        foreach (var oldPath in oldPaths)
        {
            // Stops at the first marker, compared with ==, and drops it together with everything
            // after it: [a, b, marker, c] gives [a, b].
            if (oldPath == SclNullNodeUtils.Path1IdNullNode)
            {
                break;
            }

            result.Add(oldPath);
        }

        return result;
    }

    private IEnumerable<SclTailExpr> RemoveNullNodes(IEnumerable<SclTailExpr> tail)
    {
        // Filters lazily and drops every marker wherever it sits; the caller materializes the
        // result with ToList.
        return tail.Where(x => x != SclNullNodeUtils.TailCallFunctionNullNode);
    }
}
