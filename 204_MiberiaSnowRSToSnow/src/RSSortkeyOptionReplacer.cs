using Zenletia.Common.Tools.Composition;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Removes the table-level SORTKEY (...) option and annotates the table with
/// its columns.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSSortkeyOptionReplacer
    : BaseRemoveNodeReplacer<RSSortkeyColumns, RSToSnowContext>
{
    protected override void EnterNode(RSSortkeyColumns node, RSToSnowContext ctx)
    {
        // Column order is kept as declared, since the columns go to the table decoration as a
        // list.
        RSSortkeyUtils.SetDistkeyOptionDecoration(node.ColumnList.ColumnNames.ToList(), ctx);

        base.EnterNode(node, ctx);
    }
}
