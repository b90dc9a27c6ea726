namespace Miberia.Snow.Assessment.Signatures;

using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Interfaces;
using CodeUnitSignature = Snowflake.SnowConvert.CodeUnitRegistry.Signature;

/// <summary>
/// Builds a SnowConvert <see cref="CodeUnitSignature"/> (the registry's signature
/// record) from an assessment symbol.
/// </summary>
public interface ISignatureBuilder
{
    /// <summary>
    /// Builds a signature from the SQL object's symbol plus its converted Snowflake
    /// expression. Side effect: records any OUT cursor parameters via
    /// <paramref name="cursorTypeCollector"/> so downstream expression rewrites can see them.
    /// </summary>
    CodeUnitSignature Build(SqlObjectItem item, IAnsiSymbolResolver resolver, bool isTarget = false, IOutCursorTypeCollector cursorTypeCollector = null);

    /// <summary>
    /// Builds a signature from a bare symbol — used for target-side entries that have
    /// no `SqlObjectItem` (the symbol is pulled from the target's symbol table).
    /// </summary>
    /// <param name="symbol">The symbol to build the signature from.</param>
    /// <param name="isTarget">True when the symbol came from the target table.</param>
    /// <param name="cursorTypeCollector">Optional OUT-CURSOR type collector.</param>
    /// <param name="resolver">
    /// Source or target symbol resolver. <c>null</c> falls back to the source resolver.
    /// </param>
    CodeUnitSignature BuildFromSymbol(ISymbol symbol, bool isTarget = false, IOutCursorTypeCollector cursorTypeCollector = null, ISymbolResolver resolver = null);

    /// <summary>
    /// Merges a target symbol's shape onto the source signature: target column lists
    /// and column types replace source's, the target's return type is preferred, target
    /// OUT-CURSOR columns are captured, and the table-attribute block is filled in for
    /// target tables.
    /// </summary>
    /// <param name="signature">Source signature to enrich in place.</param>
    /// <param name="targetSymbol">The target-side symbol (or null when target has no entry).</param>
    /// <param name="targetResolver">
    /// Target symbol resolver from which OUT-CURSOR column lists are fetched. <c>null</c>
    /// falls back to the source resolver.
    /// </param>
    void EnrichWithTarget(CodeUnitSignature signature, ISymbol targetSymbol, ISymbolResolver targetResolver = null);

    /// <summary>
    /// Resync-specific variant: enriches an existing source signature using the target's
    /// shape, but only where the target carries materially-richer information.
    /// </summary>
    void EnrichWithTargetForResync(CodeUnitSignature signature, ISymbol targetSymbol, ISymbolResolver targetResolver = null);
}
