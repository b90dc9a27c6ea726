using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Removes the column-level SORTKEY attribute and annotates the table with
/// the column it was declared on.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSSortkeyOptionAttributeReplacer
    : BaseRemoveNodeReplacer<RSSortkeyColumnAttribute, RSToSnowContext>
{
    protected override void EnterNode(RSSortkeyColumnAttribute node, RSToSnowContext ctx)
    {
        // Assumes the attribute sits directly inside a column definition; any other parent fails
        // the cast.
        SqlName sortkeyColumnName = ((SqlColumnDefinition)ctx.Parent).ColumnName;

        // A column attribute names a single column, so the decoration gets a one-element list.
        RSSortkeyUtils.SetDistkeyOptionDecoration([sortkeyColumnName], ctx);

        // The decoration is recorded before the base call removes the node.
        base.EnterNode(node, ctx);
    }
}
