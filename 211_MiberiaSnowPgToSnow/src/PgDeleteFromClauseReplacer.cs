using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common.Utils;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    /// <summary> Replaces the DELETE keyword and the FROM clause to just be a FROM clause.
    /// 
    /// DELETE
    /// FROM table
    ///     to
    /// FROM table
    /// 
    /// <see cref="SqlFromClause.From"/>
    /// </summary>
    public class PgDeleteFromClauseReplacer : SingleReplaceAstDelegate<SqlFromClause, SqlFromClause
        , PgToSnowContext>
    {
        /// <summary>
        /// Only a FROM clause with no From value whose direct parent is a DELETE statement
        /// qualifies, so SELECT and other FROM clauses are untouched.
        /// </summary>
        protected override bool IsApplicable(SqlFromClause node, PgToSnowContext context)
        {
            // The from comes from the delete.
            return !node.From.HasValue && context.Parent is SqlDeleteStatement;
        }

        protected override SqlFromClause NewNode(SqlFromClause node, PgToSnowContext ctx)
        {
            // Copies the clause with its first argument set to true, producing the bare FROM form.
            return node.Copy(true, null, ctx);
        }
    }
}
