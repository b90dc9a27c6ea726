/*
 * Replaces a Teradata volatile table scope with a Snowflake table scope built from a null
 * argument, whatever the source node holds.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using SnowFlakeAst = Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdVolatileTableScopeReplacer
        : TdSingleReplaceAstDelegate<TdVolatileTableScope, SnowFlakeAst.SfTableScope, T12ToSnowReplacerContext>
    {
        protected override SnowFlakeAst.SfTableScope NewNode(TdVolatileTableScope node, T12ToSnowReplacerContext ctx)
            => SnowFlakeAst.SfEmit.Instance.TableScope(null);
    }
}
