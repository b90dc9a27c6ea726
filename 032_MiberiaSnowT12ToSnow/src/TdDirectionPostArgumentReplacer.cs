using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export(ExportConstants.ToSqlSnowContractName, typeof(IExtensibleAstDelegate))]
public class TdDirectionPostArgumentReplacer : TdSingleReplaceAstDelegate<TdDirectionPostArgument, TdDirectionPostArgument, T12ToSnowReplacerContext>
{
    #region Overrided Methods
    /// <summary>
    /// The source sorts nulls as the lowest value, so a descending sort must put nulls last to
    /// keep the same row order.
    /// </summary>
    protected override bool IsApplicable(TdDirectionPostArgument node, T12ToSnowReplacerContext context)
    {
        // if the specification of NULLs ordering is absent and NULLS must be sorted as the lowest value when the sorting 
        // is of DESC type. 
        return
            node != null &&
            node.Direction.Text.Equals("DESC", StringComparison.OrdinalIgnoreCase) &&
            !node.NullsFirstLast.HasValue;
    }

    protected override TdDirectionPostArgument NewNode(TdDirectionPostArgument node, T12ToSnowReplacerContext ctx)
    {
        // Rebuilt with an explicit NULLS LAST; nodes that already specify null ordering are left
        // alone.
        return TdEmit.Instance.DirectionPostArgument(
                        Direction.Desc,
                        SqlEmit.Instance.NullsFirstLast(NullDirection.Last));
    }

    #endregion Overrided Methods
}
