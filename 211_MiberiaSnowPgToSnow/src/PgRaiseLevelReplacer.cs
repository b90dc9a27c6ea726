/*
 * Handles a PL/pgSQL RAISE that has a valid level and a message expression, using the shared
 * raise-statement base. It records the level text for that base and does not add a trailing bare
 * RAISE.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgRaiseLevelReplacer : RaiseStatementReplaceAstDelegate
    {
        protected override bool IsApplicable(PgStat node, PgToSnowContext context, out LocalRaiseContext localContext)
        {
            localContext = default(LocalRaiseContext);
            // Unlike the exception-block variant, this check does not look at whether the
            // statement is inside an exception handler.
            if (node.Stat is PgRaiseStat pgRaiseStat && IsValidLevel(pgRaiseStat) && HasRaiseExpression(pgRaiseStat))
            {
                // Only the level's text is kept in the local context, and the base uses it when
                // building the replacement.
                localContext.LevelName = pgRaiseStat.Level.Value.Text;
                return true;
            }
            return false;
        }
    }
}
