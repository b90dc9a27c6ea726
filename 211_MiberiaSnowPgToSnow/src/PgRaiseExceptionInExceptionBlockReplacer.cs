/*
 * Handles a PL/pgSQL RAISE inside an exception block through the shared raise-statement base. It
 * records the level text from the raise and appends a bare RAISE as the last generated statement.
 * It is not exported for the RS->Snow conversion.
 */
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using System.Collections.Generic;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgRaiseExceptionInExceptionBlockReplacer : RaiseStatementReplaceAstDelegate
    {
        private static readonly PgEmit Pg = PgEmit.Instance;

        /// <summary>
        /// Sets this replacer's priority to Medium.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(PgStat node, PgToSnowContext context, out LocalRaiseContext localContext)
        {
            // localContext starts as the default value and is filled in only when every check
            // passes.
            localContext = default(LocalRaiseContext);
            // This adds the IsInsideException check to the level and expression checks used for
            // ordinary RAISE statements.
            if (node.Stat is PgRaiseStat pgRaiseStat && IsValidLevel(pgRaiseStat) && HasRaiseExpression(pgRaiseStat) && IsInsideException(context))
            {
                localContext.LevelName = pgRaiseStat.Level.Value.Text;
                return true;
            }
            return false;
        }

        protected override void AddFinalStats(List<SqlStat> newStats)
        {
            // A RAISE with no arguments is appended after the generated statements.
            newStats.Add(Pg.Stat(Pg.RaiseStat(), true));
        }
    }
}
