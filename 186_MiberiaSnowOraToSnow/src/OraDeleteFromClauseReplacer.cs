using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Rebuilds each FROM clause found inside a DELETE statement as a copy of itself
    /// with its tables kept and the clause flag set to true.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraDeleteFromClauseReplacer : OraSingleReplaceAstDelegate<SqlFromClause, SqlFromClause, OraToSnowContext>
    {
        /// <summary>
        /// Applies to every FROM clause with a DELETE anywhere among its parents, including FROM
        /// clauses inside subqueries of the delete.
        /// </summary>
        protected override bool IsApplicable(SqlFromClause node, OraToSnowContext context)
        {
            return context.GetParents().HasOfType<SqlDeleteStatement>(context);
        }

        protected override SqlFromClause NewNode(SqlFromClause node, OraToSnowContext ctx)
        {
            // Keeps the same table list; only the leading flag is forced to true.
            return node.Copy(true, node.Tables, ctx);
        }
    }
}
