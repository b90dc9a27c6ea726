/*
 * Selects OPEN statements on output cursors for removal during migration to Snowflake Scripting,
 * registered for both the TSql and Sy pipelines; the removal itself comes from
 * BaseRemoveNodeReplacer, gated by IsApplicable.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Cursor
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlToSSOpenOutputCursorReplacer : BaseRemoveNodeReplacer<TSqlStat, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Upper;

        protected override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            // All three checks must hold: a statement that is not OPEN, or a cursor the symbol
            // resolver does not report as output, is not applicable.
            return context.ShouldMigrateToSnowScript &&
                    node.Stat is TSqlOpen tOpen && 
                    context.SymbolResolver.IsOutputCursor(tOpen.CursorName);
        }
    }
}
