using Miberia.Snow.Common;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Removes all PgPartitionBy nodes
    /// container for partition field, not relevant for snowflake
    /// </summary>
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class PgPartitionByReplacer : BaseRemoveNodeReplacer<PgPartitionBy, PgToSnowContext>
    {
    }
}
