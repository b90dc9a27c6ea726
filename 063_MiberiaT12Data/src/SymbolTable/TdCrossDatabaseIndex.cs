using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.T12Data.SymbolTable;

/// <summary>
/// On-demand index used to resolve a table referenced by an unqualified 1-part
/// name (or a database named by a 2-part name) to the database that actually
/// owns it.  The database that owns the named table can differ from the
/// database scope of the reference, so every database in the translated files
/// has to be searched for a table with that name.
///
/// <para>The index is built lazily, under <see cref="BuildGate"/>, by the first
/// resolver that needs it; <see cref="Built"/> reports whether that has
/// happened.  <see cref="Resolved"/> memoizes both hits and misses but is not
/// the completeness flag; that is <see cref="Built"/>.</para>
/// </summary>
public sealed class TdCrossDatabaseIndex
{
    /// <summary>
    /// Volatile so a thread that tests the flag without holding BuildGate sees the write made by
    /// the building thread, rather than a stale cached value.
    /// </summary>
    private volatile bool built;

    /// <summary>
    /// Completeness flag: the index has been built.  Until this flips,
    /// <see cref="CandidatesByName"/> is empty.
    /// </summary>
    public bool Built
    {
        // Reading this is the completeness check. Resolved may already hold entries before the
        // build finishes, so an entry there does not mean the index is built.
        get => built;
        set => built = value;
    }

    /// <summary>
    /// Lock taken while building the index.
    /// </summary>
    public object BuildGate { get; } = new object();

    /// <summary>
    /// Candidate databases per table name, keyed by the exact name the table
    /// was declared with (case preserved).  Empty until <see cref="Built"/>.
    /// </summary>
    public Dictionary<string, List<IDdlSymbol>> CandidatesByName { get; set; } =
        new(StringComparer.Ordinal);

    /// <summary>
    /// Memo of already-performed resolutions, keyed with ordinal comparison.
    /// </summary>
    public ConcurrentDictionary<string, Resolution> Resolved { get; } =
        new(StringComparer.Ordinal);

    /// <summary>
    /// Outcome of resolving one key.
    /// </summary>
    public sealed class Resolution
    {
        /// <summary>
        /// A miss is memoized as a Resolution whose Symbol is null, so a repeated lookup does not
        /// search every database again.
        /// </summary>
        public Resolution(IDdlSymbol symbol) => Symbol = symbol;

        /// <summary>The owning database, or null when no database in the
        /// translated file set contains a table with that name.</summary>
        public IDdlSymbol? Symbol { get; }
    }
}
