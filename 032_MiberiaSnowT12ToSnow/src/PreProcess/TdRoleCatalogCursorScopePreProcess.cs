using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Brackets a cursor declaration with a <see cref="TdRoleCatalogNameScope" />. After the cursor's children are visited, the scope is popped and the cursor is decorated with whether
/// the role-catalog names it uses may be kept, which holds when nothing inside the cursor declined them.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdRoleCatalogCursorScopePreProcess : BaseSearchAstDelegate<SqlCursorDeclare, T12PreProcessContext>
{
    /// <summary>
    /// Opens a new role-catalog name scope for the cursor declaration.
    /// </summary>
    protected override void BeforeChildren(SqlCursorDeclare node, T12PreProcessContext ctx) => ctx.RoleCatalogNameScopes.Push(new TdRoleCatalogNameScope(node));

    protected override void AfterChildren(SqlCursorDeclare node, T12PreProcessContext ctx)
    {
        // Only pops when the top scope belongs to this cursor; a mismatched or empty stack leaves
        // the scopes and the cursor decoration unchanged.
        if (ctx.RoleCatalogNameScopes.Count == 0 || !ReferenceEquals(ctx.RoleCatalogNameScopes.Peek().Cursor, node))
        {
            return;
        }

        TdRoleCatalogNameScope scope = ctx.RoleCatalogNameScopes.Pop();
        // Keeping the names requires that no node inside the cursor set Declines.
        TdDecorations.SetKeepsRoleCatalogNames(node, ctx.ItemInstance, !scope.Declines);
    }
}
