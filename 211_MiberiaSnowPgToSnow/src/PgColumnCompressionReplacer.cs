using Miberia.Snow.Common;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Removes all PgColumnCompression nodes
    /// container for data compression keyword, not relevant for snowflake
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class PgColumnCompressionReplacer : BaseRemoveNodeReplacer<PgColumnCompression, PgToSnowContext>
    {
    }
}
