/*
 * Reports name expressions to the catalog view definition helper as column references while a
 * definition scope is current.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Records unqualified column references inside the active catalog view definition scope.
/// </summary>
[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdTablesCatalogViewDefinitionNamePreProcess
    : BaseSearchAstDelegate<SqlExprName, T12PreProcessContext>
{
    protected override void Visit(SqlExprName node, T12PreProcessContext ctx)
    {
        var scope = ctx.CurrentTablesCatalogViewDefinitionScope;
        // A name whose direct parent is a qualified name expression is skipped, so only
        // unqualified references are recorded; with no current scope nothing is recorded.
        if (scope is null
            || ctx.Parent is SqlQualifiedNameExpr)
        {
            return;
        }

        TdTablesCatalogViewDefinition.NoteColumnReference(scope, node);
    }
}
