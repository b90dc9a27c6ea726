/*
 * Leaves WHERE clauses unchanged but switches NLSSORT conversion on for everything inside them.
 */
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraWhereClauseReplacer : OraSingleReplaceAstDelegate<SqlWhereClause, SqlWhereClause, OraToSnowContext>
    {
        protected override void BeforeChildren(SqlWhereClause node, OraToSnowContext ctx)
        {
            // Pushes true over the false that the SELECT replacers push, and AfterChildren pops it
            // again; push and pop must stay paired or enclosing nodes see the wrong flag.
            ctx.ShouldNlssortBeConverted.Push(true);
        }

        protected override void AfterChildren(SqlWhereClause node, OraToSnowContext ctx)
        {
            ctx.ShouldNlssortBeConvertedPop();
        }

        protected override SqlWhereClause NewNode(SqlWhereClause node, OraToSnowContext ctx)
        {
            return node;
        }
    }
}
