/*
 * Turns a PL/pgSQL PERFORM into a SELECT statement. Unlike the other replacers here, it is not
 * exported for the RS->Snow conversion.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgPerformQueryReplacer : SingleReplaceAstDelegate<PgPerformQuery, ISqlStatement, PgToSnowContext>
    {
        protected override ISqlStatement NewNode(PgPerformQuery node, PgToSnowContext ctx)
        {
            // A bare expression becomes the only item of a new select list. For example, PERFORM
            // f(1) becomes SELECT f(1), with null for the parts before and after the list.
            if (node.PerformValue.Value is SqlExpr)
            {
                var selectList = new SequenceBuilder<SqlExpr, SqlComma>(null);
                selectList.Add((SqlExpr)node.PerformValue.Value);
                return Sql.Select(Sql.SelectBody(null, selectList.Build(), null));
            }

            // Any value that is not an expression is cast to a select body and wrapped as it
            // stands.
            return Sql.Select((SqlSelectBody)node.PerformValue.Value);
        }
    }
}
