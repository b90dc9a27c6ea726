using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Tells which sys.objects columns a projection reads, and which of those a
/// sys.objects stand-in supplies.
/// </summary>
public static class SystemCatalogStandInColumns
{
    /// <summary>
    /// Whether a source's columns answer a projection: every source except
    /// sys.objects does, and sys.objects answers unless the projection reads
    /// one of its stand-in columns for the query to keep.
    /// </summary>
    public static bool SourceAnswers(
        IDdlSymbol? sourceSymbol,
        IReadOnlyList<string> targetColumns,
        SqlSelectBody? selectBody,
        IDecorable instance)
    {
        var sourceObjectName = SystemObjectsCatalogUnion.SourceObjectNameOf(sourceSymbol);
        // Every source other than one sys.objects stands in for answers the projection as it is.
        if (!SystemObjectsCatalogUnion.StandsInFor(sourceObjectName))
        {
            return true;
        }

        return !targetColumns.Any(SystemObjectsCatalogColumns.OnlyStandInProjects)
            || TSqlDecorations.NeedsSystemCatalogStandIn(selectBody, sourceObjectName, instance);
    }
}
