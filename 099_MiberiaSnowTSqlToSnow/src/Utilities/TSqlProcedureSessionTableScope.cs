using System;
using System.Collections.Generic;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Session table names of a procedure, for the two table families:
/// temporary tables (<c>#</c>) and table variables (<c>@</c>).
/// Creation and reference markers apply to temporary tables only.
/// </summary>
/// <param name="temporaryTableNames">Converted names of temporary tables,
/// keyed by their session table name.</param>
/// <param name="tableVariableNames">Converted names of table variables,
/// keyed by their session table name.</param>
/// <param name="markedCreations">Temporary tables with a creation marker.</param>
/// <param name="markedReferences">Temporary tables with a reference marker.</param>
public sealed class TSqlProcedureSessionTableScope(
    IReadOnlyDictionary<string, string> temporaryTableNames,
    IReadOnlyDictionary<string, string> tableVariableNames,
    IReadOnlySet<string> markedCreations,
    IReadOnlySet<string> markedReferences)
{
    private const char TemporarySigil = '#';
    private const char VariableSigil = '@';

    /// <summary>
    /// Lookups ignore case, matching how session table names compare in SQL Server.
    /// </summary>
    public static TSqlProcedureSessionTableScope Empty { get; } = new(
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase),
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase),
        new HashSet<string>(StringComparer.OrdinalIgnoreCase),
        new HashSet<string>(StringComparer.OrdinalIgnoreCase));

    public string RewriteObjectPart(string objectPart)
        => TryRename(objectPart, TemporarySigil, temporaryTableNames, out var renamed)
           || TryRename(objectPart, VariableSigil, tableVariableNames, out renamed)
            ? renamed
            : objectPart;

    /// <summary>
    /// Rewrites the object part and turns it into the converted temporary
    /// name: a <c>T_</c> prefix with every <c>#</c> removed.
    /// </summary>
    public string ConvertedTemporaryName(string objectPart)
    {
        var rewritten = RewriteObjectPart(objectPart);
        // Every # is removed, so ##G becomes T_G after any rename from the map.
        return "T_" + rewritten.Replace("#", string.Empty);
    }

    /// <summary>
    /// True when the temporary table named by the object part carries a
    /// creation marker.
    /// </summary>
    public bool IsCreationMarked(string objectPart)
    {
        var name = TSqlProcedureTableUsage.ReadSessionTableName(
            objectPart, TemporarySigil);
        return name is not null && markedCreations.Contains(name);
    }

    public bool IsReferenceMarked(string objectPart)
    {
        var name = TSqlProcedureTableUsage.ReadSessionTableName(
            objectPart, TemporarySigil);
        return name is not null && markedReferences.Contains(name);
    }

    private static bool TryRename(
        string objectPart, char sigil,
        IReadOnlyDictionary<string, string> names,
        out string renamed)
    {
        renamed = objectPart;
        var name = TSqlProcedureTableUsage.ReadSessionTableName(objectPart, sigil);
        // An unknown name leaves the text unchanged, so renamed always holds a usable value.
        if (name is null || !names.TryGetValue(name, out var converted))
        {
            return false;
        }

        var trimmed = objectPart.Trim();
        // The rename keeps the sigil and anything after the name: with a map from x to y, dbo.#x
        // becomes dbo.#y.
        var sigilIndex = trimmed.IndexOf(sigil,
            StringComparison.Ordinal) + 1;
        var tailStart = sigilIndex + name.Length;
        renamed = trimmed[..sigilIndex] + converted + trimmed[tailStart..];
        return true;
    }
}
