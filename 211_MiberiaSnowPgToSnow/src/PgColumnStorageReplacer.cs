using Miberia.Snow.Common;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Removes all PgColumnStorage nodes
    /// container for data storage keyword, not relevant for snowflake
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class PgColumnStorageReplacer : BaseRemoveNodeReplacer<PgColumnStorage, PgToSnowContext>
    {
    }
}
