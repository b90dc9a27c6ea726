using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.AnsiToSnow
{
    /// <summary>
    ///   <para>
    ///     <see cref="SqlPurgeDropTableOption"/> is a custom node that represents the additional clause in DROP TABLE statement for Ora, Hive and Spark dialect.
    ///     This node does not have a direct semantic equivalent to Snow, so it needs to be removed.
    ///   </para>
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlPurgeDropTableOptionReplacer :
        BaseRemoveNodeReplacer<SqlPurgeDropTableOption, ToSnowContext>
    {
    }
}
