using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

// Lets the primary-index read decide, from the select body and its ancestors,
// whether the select is admitted.
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdDbcIndicesVPrimaryIndexReadPreProcess : BaseSearchAstDelegate<SqlSelectBody, T12PreProcessContext>
{
    protected override void Visit(SqlSelectBody node, T12PreProcessContext ctx)
    {
        // The ancestors are passed because admission depends on where the select sits.
        TdDbcIndicesVPrimaryIndexRead.Admit(node, ctx.GetParents(), ctx.ItemInstance);
    }
}
