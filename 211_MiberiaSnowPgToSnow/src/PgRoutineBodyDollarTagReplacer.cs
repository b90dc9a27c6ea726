/*
 * Turns a PostgreSQL dollar-tagged routine body into a SqlRoutineBodyDollarQuote built from the
 * same statements, for the GP, Nz, Pg and RS to Snow conversions.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgRoutineBodyDollarTagReplacer : SingleReplaceAstDelegate<PgRoutineBodyDollarTag, SqlRoutineBodyDollarQuote, PgToSnowContext>
{
    protected override SqlRoutineBodyDollarQuote NewNode(PgRoutineBodyDollarTag node, PgToSnowContext ctx)
    {
        // Only the body's statements are passed on; nothing else from the tag node goes into the
        // new quote.
        return Sql.RoutineBodyDollarQuote(node.Statements);
    }
}
