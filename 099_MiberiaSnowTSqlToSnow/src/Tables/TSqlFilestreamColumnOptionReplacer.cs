/*
 * Removes the FILESTREAM column option keyword when TSqlDecorations marks it removable.
 * TSqlNotSupportedColumnOptionKeywordReplacer reports the non-removable case.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlFilestreamColumnOptionReplacer
    : BaseRemoveNodeReplacer<TSqlColumnOptionKeyword, TSqlToSnowContext>
{
    protected override bool IsApplicable(
        TSqlColumnOptionKeyword node,
        TSqlToSnowContext context)
    {
        // Both the keyword kind and the removability check must pass; other keywords are left to
        // other delegates.
        return node.Keyword.Kind == Miberia.Transact.Sql.Ast.Keyword.Filestream
               && TSqlDecorations.IsRemovableFilestreamColumnOption(node, context.ItemInstance);
    }
}
