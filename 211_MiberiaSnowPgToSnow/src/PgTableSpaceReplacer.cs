using Zenletia.Common.Tools.Composition;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Removes all PgTableSpace nodes
    /// container for tablespace clause, not relevant for snowflake
    /// </summary>
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class PgTableSpaceReplacer : BaseRemoveNodeReplacer<PgTableSpace, PgToSnowContext>
    {
    }
}
