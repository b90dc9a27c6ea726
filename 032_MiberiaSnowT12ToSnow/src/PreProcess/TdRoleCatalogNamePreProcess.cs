using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Marks the enclosing <see cref="TdRoleCatalogNameScope" /> as declining when a renamed role-catalog column or a role-catalog qualified reference is seen.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdRoleCatalogNamePreProcess : BaseSearchAstDelegate<SqlExprName, T12PreProcessContext>
{
    protected override void Visit(SqlExprName node, T12PreProcessContext ctx)
    {
        TdRoleCatalogNameScope scope = ctx.CurrentRoleCatalogNameScope;
        // Outside any cursor scope nothing is recorded; once a scope declines, further checks are
        // skipped since the flag is never reset here.
        if (scope == null || scope.Declines)
        {
            return;
        }

        if (node is SqlSingleNameExpr name && TdRoleCatalogShowRoles.DeclinesRenamedCatalogColumn(name))
        {
            scope.Declines = true;
            // A single name that declines ends the check; qualified references are tested
            // separately below.
            return;
        }

        if (node is SqlQualifiedNameExpr qualified && TdRoleCatalogShowRoles.DeclinesRoleCatalogQualifier(qualified))
        {
            scope.Declines = true;
        }
    }
}
