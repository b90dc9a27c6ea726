/*
 * Rebuilds a table element list so that comments attached to the trailing comma position are
 * carried onto the last element. Everything else is copied as it stands.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQTableElementListReplacer : SingleReplaceAstDelegate<SqlTableElementList, SqlTableElementList, BQToSnowContext>
{
    protected override SqlTableElementList NewNode(SqlTableElementList node, BQToSnowContext ctx)
    {
        var tableElements = node.TableElements.ToList();
        int lastIndex = node.TableElements.Count - 1;

        // The internal-use indexer gives the editable comma node at that position, or null. With
        // null, the element list is copied unchanged.
        var editableCommaNode = node.TableElements[lastIndex, forInternalUse: true];
        if (editableCommaNode is not null)
        {
            // Replicate node comments to last element as long as it is not being transformed
            var commentMapWithNodeContext = editableCommaNode
                .CopyNodeComments(EmbeddedCommentsBehavior.LastToPrevious);

            // The comments go onto the last entry of the copied list, and the node's original
            // element list is left as it was.
            tableElements[lastIndex] = tableElements[lastIndex]
                .AddOriginalComments(commentMapWithNodeContext);
        }

        // The copy takes the edited list, so only the last element differs from the source.
        return node.Copy(tableElements, ctx);
    }
}
