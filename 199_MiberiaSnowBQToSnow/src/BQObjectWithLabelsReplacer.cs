/*
 * Emits a CREATE TAG IF NOT EXISTS statement for each label of a labelled object statement and
 * places these statements before the statement itself.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Script.Ast;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQObjectWithLabelsReplacer :
    MultiReplaceAstDelegate<BQsStatWithTermination, BQsStatWithTermination, BQToSnowContext>
{
    private static readonly BQsEmit BQs = BQsEmit.Instance;

    protected override bool IsApplicable(BQsStatWithTermination node, BQToSnowContext context)
    {
        return node.Stat is ISqlObjectWithOptions objectWithOptions && Decorations.HasLabels(objectWithOptions, context.ItemInstance, out _);
    }

    protected override BQsStatWithTermination[] NewNodes(BQsStatWithTermination node, BQToSnowContext ctx)
    {
        // The labels are read again from the context's original node rather than from node, which
        // is kept as the final element.
        Decorations.HasLabels((ISqlObjectWithOptions)((BQsStatWithTermination)ctx.OriginalNode).Stat!, ctx.ItemInstance, out var labels);
        var nodes = labels.Select(
                label => BQs.StatWithTermination(
                    Sf.CreateTag(
                        Sql.SimpleName($"\"{label}\""),
                        null,
                        Sql.IfNotExists(true)
                    ),
                    true
                )
            ).ToList();
        // Appending node last keeps the tags ahead of the object. Two labels yield three
        // statements: the two tag creations in label order, then node.
        nodes.Add(node);
        return nodes.ToArray();
    }
}
