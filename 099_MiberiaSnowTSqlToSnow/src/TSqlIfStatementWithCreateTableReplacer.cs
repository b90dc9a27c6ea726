/*
 * Replaces an IF statement with the CREATE TABLE inside it when
 * TSqlObjectIdStatementHelper.WillUnwrapToCreateTable accepts the IF for the current USE database.
 * BeforeChildren marks the inner CREATE TABLE for IF NOT EXISTS before the children are visited.
 * ReplaceTopLevel then substitutes that CREATE TABLE for the IF.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;

using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.TSqlToSnow.Utilities;

using static Miberia.Snow.TSqlToSnow.Utilities.TSqlIfStatementWithCreateTableGuard;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlIfStatementWithCreateTableReplacer : TopLevelUnitReplaceAstDelegate<SqlBaseIf, SqlStat, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.P5;

        protected override bool IsApplicable(SqlBaseIf node, TSqlToSnowContext context)
        {
            return TSqlObjectIdStatementHelper.WillUnwrapToCreateTable(node, context.SymbolResolver, context.CurrentUseDatabaseName);
        }
        protected override void BeforeChildren(SqlBaseIf node, TSqlToSnowContext ctx)
        {
            // IsApplicable is evaluated again here, so the mark is added only for IF statements
            // that the same test would accept for replacement.
            if (IsApplicable(node, ctx) && ExtractInnerCreateTable(node) is { } innerCreateTable)
            {
                TSqlDecorations.MarkAddIfNotExists(innerCreateTable, ctx.ItemInstance);
            }

            base.BeforeChildren(node, ctx);
        }

        protected override bool ReplaceTopLevel(SqlBaseIf node, TSqlToSnowContext ctx, out SqlStat result)
        {
            // If no inner CREATE TABLE is found, the IF itself is returned and the method still
            // reports success.
            result = node;

            if (ExtractInnerCreateTable(node) is { } innerCreateTable)
            {
                result = innerCreateTable;
            }

            return true;
        }
    }
}
