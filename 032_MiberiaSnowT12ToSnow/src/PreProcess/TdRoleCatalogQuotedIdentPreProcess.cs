using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Marks the enclosing <see cref="TdRoleCatalogNameScope" /> as declining when a quoted identifier that <see cref="TdRoleCatalogShowRoles" /> rejects is seen: Teradata and Snowflake
/// treat double-quoted identifiers differently, so such a name could change meaning once rewritten.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdRoleCatalogQuotedIdentPreProcess : BaseSearchAstDelegate<SqlIdent, T12PreProcessContext>
{
    protected override void Visit(SqlIdent node, T12PreProcessContext ctx)
    {
        TdRoleCatalogNameScope scope = ctx.CurrentRoleCatalogNameScope;
        // No enclosing cursor scope means the identifier is ignored; an already declining scope
        // needs no further test.
        if (scope == null || scope.Declines)
        {
            return;
        }

        if (TdRoleCatalogShowRoles.DeclinesQuotedIdent(node))
        {
            scope.Declines = true;
        }
    }
}
