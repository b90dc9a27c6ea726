using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Opens a catalog view definition scope for each <see cref="SqlSelectBody"/> and saves it
/// once the body's children have been visited.
/// </summary>
[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdTablesCatalogViewDefinitionSelectPreProcess
    : BaseSearchAstDelegate<SqlSelectBody, T12PreProcessContext>
{
    /// <summary>
    /// One scope per SELECT body, including nested ones, so the innermost body is always the top of
    /// the stack.
    /// </summary>
    protected override void BeforeChildren(SqlSelectBody node, T12PreProcessContext ctx)
    {
        ctx.TablesCatalogViewDefinitionScopes.Push(
            TdTablesCatalogViewDefinition.OpenScope(node));
    }

    protected override void AfterChildren(SqlSelectBody node, T12PreProcessContext ctx)
    {
        // Tolerates an empty stack instead of throwing when enter and exit calls are unbalanced.
        if (ctx.TablesCatalogViewDefinitionScopes.Count == 0)
        {
            return;
        }

        var scope = ctx.TablesCatalogViewDefinitionScopes.Pop();
        // A popped scope that belongs to another body is dropped unsaved, not pushed back.
        if (!ReferenceEquals(scope.SelectBody, node))
        {
            return;
        }

        TdTablesCatalogViewDefinition.Save(scope, ctx.ItemInstance);
    }
}
