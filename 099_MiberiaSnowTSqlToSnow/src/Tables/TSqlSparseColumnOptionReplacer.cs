/*
 * Removes every SPARSE column option keyword, with no further check, in both the TSql and Sy
 * pipelines.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Tables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSparseColumnOptionReplacer
    : BaseRemoveNodeReplacer<TSqlColumnOptionKeyword, TSqlToSnowContext>
{
    protected override bool IsApplicable(
        TSqlColumnOptionKeyword node,
        TSqlToSnowContext context)
    {
        // There is no removability condition here, which is why the not-supported replacer returns
        // false for SPARSE.
        return node.Keyword.Kind == Miberia.Transact.Sql.Ast.Keyword.Sparse;
    }
}
