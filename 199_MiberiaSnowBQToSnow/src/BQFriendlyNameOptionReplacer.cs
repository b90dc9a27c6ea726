/*
 * Turns a BigQuery friendly_name DDL option into a comment on the converted object, and removes
 * the option only once that comment has been recorded.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.BQToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQFriendlyNameOptionReplacer : BQDdlOptionReplacer
{
    protected override string OptionName => "friendly_name";

    protected override ISqlDdlOption NewNode(SqlNameExprValue node, ToSnowContext ctx)
    {
        // Preserve the friendly_name in a comment so users can see the original value.
        var friendlyName = LiteralEmitterUtils.RemoveMultipleQuotes(node.Value.Value.GetValue());
        var replacedNode = node;
        // TryAddComment gets the option name and the unquoted value; when it returns false, the
        // option is neither flagged for removal nor marked as transformed, so it stays as written.
        var commentHasBeenAdded = ctx.TryAddComment(OptionName, friendlyName);
        if (commentHasBeenAdded)
        {
            Decorations.SetShouldBeRemoved(node, ctx.ItemInstance);
            if (replacedNode != null)
            {
                Decorations.MarkOptionAsTransformed(replacedNode, ctx.ItemInstance);
            }
        }

        // The same node is returned in both cases, so removal depends only on the decoration set
        // above.
        return replacedNode;
    }

}
