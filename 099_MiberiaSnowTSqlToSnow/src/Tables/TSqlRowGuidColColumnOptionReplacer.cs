/*
 * Removes the ROWGUIDCOL column option keyword when TSqlDecorations marks it removable for the
 * current item instance. Non-removable cases are left to
 * TSqlNotSupportedColumnOptionKeywordReplacer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlRowGuidColColumnOptionReplacer
    : BaseRemoveNodeReplacer<TSqlColumnOptionKeyword, TSqlToSnowContext>
{
    protected override bool IsApplicable(
        TSqlColumnOptionKeyword node,
        TSqlToSnowContext context)
    {
        // The keyword check keeps other option keywords, which share this node type, out of this
        // replacer.
        return node.Keyword.Kind == Miberia.Transact.Sql.Ast.Keyword.Rowguidcol
               && TSqlDecorations.IsRemovableRowGuidCol(node, context.ItemInstance);
    }
}
