/*
 * For the Pg, GP and RS paths to Snow, handles the FROM clause of a DELETE statement when the
 * clause has no From value, and puts a copy of that clause in its place through the single-replace
 * delegate.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
  [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
  [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
  [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
  public class RSDeleteFromClauseReplacer : SingleReplaceAstDelegate<SqlFromClause, SqlFromClause, RSToSnowContext>
  {
    protected override bool IsApplicable(SqlFromClause node, RSToSnowContext context)
    {
      // Both tests must hold. A clause that has a From value, or one under any parent other than
      // DELETE, is not replaced here.
      return
        node.From.HasValue == false &&
        context.Parent is SqlDeleteStatement;
    }

    protected override SqlFromClause NewNode(SqlFromClause node, RSToSnowContext ctx)
    {
      // The copy leaves the clause as written in the source.
      return node.Copy(trackerTokenSource: ctx);
    }
  }
}
