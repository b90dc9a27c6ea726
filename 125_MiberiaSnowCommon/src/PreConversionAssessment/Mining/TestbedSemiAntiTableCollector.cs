using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Records the inner table of a SEMI- or ANTI-JOIN. The first table reference inside the
/// scope is its inner relation; later references are correlation or constraint subqueries.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
[method: ImportingConstructor]
public class TestbedSemiAntiTableCollector(
    ITestbedMiningStore store,
    IMigrationDataService migrationDataService)
    : TestbedMiningCollectorBase<SqlTableOrQueryFactor>(store, migrationDataService)
{
    protected sealed override void EnterNodeLogic(SqlTableOrQueryFactor node, PreConversionAssessmentContext ctx)
    {
        var frame = ctx.CurrentSemiAntiFrame;
        // Once a table is set, later references in the same scope are correlation or constraint
        // subqueries and must not overwrite it.
        if (frame is not { InScope: true } || frame.Table is not null)
        {
            return;
        }

        var tableSymbol = node.TableOrQuery is { } table
            ? ctx.SymbolResolver.GetSymbol<IDdlSymbol>(table)
            : null;
        // A synonym is followed first on the reference itself and, failing that, through its
        // alias.
        var resolved = MiningResolution.FollowSynonym(tableSymbol, ctx.SymbolResolver)
            ?? FollowAliasedSynonym(node, ctx);
        // Falls back from the resolved object to the unresolved symbol and then to the written
        // name, so an unknown table is still recorded.
        frame.Table = (resolved ?? tableSymbol)?.GetQualifiedName() ?? node.TableOrQuery?.GetName(NameFormat.SimpleQualified);
        // The inner relation's bare object name — what a column's declaring table is
        // compared against.
        frame.InnerTable = resolved?.ObjectName ?? node.TableOrQuery?.GetName(NameFormat.Simple);
    }

    /// <summary>Resolves the table under its alias when the reference itself stayed opaque,
    /// by following the alias symbol.</summary>
    private static IDdlSymbol? FollowAliasedSynonym(SqlTableOrQueryFactor node, PreConversionAssessmentContext ctx)
    {
        ISqlName? alias = node.GetTableAlias();
        if (alias is null)
        {
            return null;
        }

        return MiningResolution.FollowSynonym(
            ctx.SymbolResolver.GetSymbol<Miberia.Common.SymbolTable.Interfaces.ISymbol>(alias),
            ctx.SymbolResolver);
    }
}
