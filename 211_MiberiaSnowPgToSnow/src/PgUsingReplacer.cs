using Miberia.Snow.Common;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Removes all PgUsing nodes
    /// </summary>
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class PgUsingReplacer : BaseRemoveNodeReplacer<PgUsing, PgToSnowContext>
    {
    }
}
