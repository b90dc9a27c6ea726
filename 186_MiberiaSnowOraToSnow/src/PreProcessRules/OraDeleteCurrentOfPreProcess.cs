/*
 * Attaches a not-migrated issue comment to any DELETE whose WHERE condition is CURRENT OF and that
 * has no row-id cursor locator alias decoration. Deletes that have such an alias, or any other
 * condition, are left unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraDeleteCurrentOfPreProcess : BaseSearchAstDelegate<SqlDeleteStatement, OraPreprocessContext>
{
    // PRE_MGSCL-1511: De-scope DELETE WHERE CURRENT OF without a FETCH alias.
    protected override void Visit(SqlDeleteStatement node, OraPreprocessContext ctx)
    {
        var whereClause = node.Where;
        if (whereClause.Value?.Condition is SqlCurrentOf
            && OraDecorations.GetRowIdCursorLocatorAlias(node, ctx.ItemInstance) == null)
        {
            Decorations.SetIssueCodeForComment(node, ctx.ItemInstance, IssueName.Ora_DeleteCurrentOf_NotMigrated, new[] { "CURRENT OF" });
        }
    }
}
