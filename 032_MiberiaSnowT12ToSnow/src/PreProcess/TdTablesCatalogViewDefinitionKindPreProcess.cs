/*
 * Passes each equality comparison met during traversal to the catalog view definition helper, but
 * only while a catalog view definition scope is current on the context; outside any scope the
 * comparison is ignored.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

/// <summary>
/// Notes equality comparisons inside the active catalog view definition scope.
/// </summary>
[Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdTablesCatalogViewDefinitionKindPreProcess
    : BaseSearchAstDelegate<SqlEql, T12PreProcessContext>
{
    protected override void Visit(SqlEql node, T12PreProcessContext ctx)
    {
        var scope = ctx.CurrentTablesCatalogViewDefinitionScope;
        if (scope is null)
        {
            return;
        }

        TdTablesCatalogViewDefinition.NoteKindComparison(scope, node, ctx);
    }
}
