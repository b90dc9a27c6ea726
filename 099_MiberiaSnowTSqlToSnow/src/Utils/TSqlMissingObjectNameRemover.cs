namespace Miberia.Snow.TSqlToSnow.Utils;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.SymbolTable;

/// <summary>
/// Removes entries from the missing-object records kept on compounds once a reference that was
/// reported as missing has been rewritten, and answers whether a reference is already recorded
/// as missing. The family covers exact-name removal
/// (<see cref="RemoveFromMissingObjects(ICompound, TSqlToSnowContext, string)"/>), call-form removal
/// (<see cref="RemoveCallFromMissingObjects(ICompound, TSqlToSnowContext, string)"/>), qualified-name
/// removal and replacement, and the side-effect-free
/// <see cref="ContainsRecordedObject(IEnumerable{string}?, ISqlName?)"/> membership test.
/// </summary>
public static class TSqlMissingObjectNameRemover
{
    /// <summary>
    /// Removes every recorded missing-object entry whose name, with its identifier delimiters
    /// stripped through <see cref="CommonUtils.StripIdentifierDelimiters(string)"/>, case-insensitively
    /// equals <paramref name="name"/>, from <paramref name="node"/> and from every enclosing
    /// container currently being visited.
    /// </summary>
    /// <param name="node">The compound the rewrite was applied to.</param>
    /// <param name="ctx">The active translation context, supplying the decoration instance and the visited parents.</param>
    /// <param name="name">The recorded name to remove.</param>
    public static void RemoveFromMissingObjects(ICompound node, TSqlToSnowContext ctx, string name)
    {
        // Only the recorded side is stripped of delimiters, so the caller passes the name already
        // bare; a name such as [dbo].[T] would match nothing.
        RemoveMatching(node, ctx, missingName =>
            CommonUtils.StripIdentifierDelimiters(missingName).Equals(name, StringComparison.OrdinalIgnoreCase),
            includeCodeUnit: false);
    }

    /// <summary>
    /// Removes every recorded missing-object entry that denotes a call-style (``NAME(args)``)
    /// usage of <paramref name="functionName"/>, as decided by
    /// <see cref="MissingObjectFunctionCallHelper.EntryNamesCall"/>, from <paramref name="node"/>,
    /// from every enclosing container currently being visited and from the original node of the
    /// current code unit.
    /// </summary>
    /// <param name="node">The compound the rewrite was applied to.</param>
    /// <param name="ctx">The active translation context, supplying the decoration instance and the use-scope handler.</param>
    /// <param name="functionName">The function name to remove.</param>
    public static void RemoveCallFromMissingObjects(ICompound node, TSqlToSnowContext ctx, string functionName)
    {
        // The code unit's original node is cleared too, because a call-form entry can be recorded
        // there and not only on the visited chain.
        RemoveMatching(node, ctx, missingName =>
            MissingObjectFunctionCallHelper.EntryNamesCall(
                missingName, functionName, ctx.UseScopeHandler),
            includeCodeUnit: true);
    }

    /// <summary>
    /// Deletes every entry <paramref name="matches"/> accepts from the node, from every enclosing
    /// container currently being visited and, when <paramref name="includeCodeUnit"/> is set, from
    /// the enclosing code unit's original node.
    /// </summary>
    private static void RemoveMatching(
        ICompound node,
        TSqlToSnowContext ctx,
        Predicate<string> matches,
        bool includeCodeUnit)
    {
        // A compound with no missing-object decoration yields null and is skipped, so nothing is
        // created on nodes that never recorded anything.
        void DropFrom(ICompound compound)
            => Decorations.GetMissingObjects(compound, ctx.ItemInstance)?.RemoveWhere(matches);

        // The node comes first, then each visited parent, so an entry copied up the chain of
        // containers disappears from every level.
        DropFrom(node);
        foreach (var parent in ctx.GetParents())
        {
            DropFrom(parent);
        }

        // Both the hierarchy and its current code unit may be absent; then only the node and its
        // parents are cleared.
        if (includeCodeUnit
            && ctx.CodeUnitInformationHierarchy?.GetCurrentCodeUnit()?.OriginalNode is ICompound unitNode)
        {
            DropFrom(unitNode);
        }
    }

    /// <summary>
    /// Removes every recorded missing-object entry that denotes the qualified name
    /// <paramref name="name"/> (delimiters stripped, empty parts dropped, parts joined with dots
    /// and compared by symbol key ignoring case) from <paramref name="node"/> and from every
    /// enclosing container currently being visited.
    /// </summary>
    /// <param name="node">The compound the rewrite was applied to.</param>
    /// <param name="ctx">The active translation context, supplying the decoration instance and the visited parents.</param>
    /// <param name="name">The qualified source name the rewrite consumed.</param>
    public static void RemoveQualifiedNameFromMissingObjects(ICompound node, TSqlToSnowContext ctx, ISqlName name)
    {
        // The key is built once before the loop; a name whose parts are all empty after stripping
        // gives a null key, and then nothing is removed.
        var writtenKey = WrittenKey(name);
        void DropFrom(ICompound compound)
            => Decorations.GetMissingObjects(compound, ctx.ItemInstance)?.RemoveWhere(missingName =>
                SameQualifiedName(missingName, writtenKey));

        DropFrom(node);
        foreach (var parent in ctx.GetParents())
        {
            DropFrom(parent);
        }
    }

    /// <summary>
    /// Swaps every recorded missing-object entry that denotes the qualified name
    /// <paramref name="name"/> for an entry holding <paramref name="replacement"/> in double
    /// quotes, on <paramref name="node"/> and every enclosing container currently being visited,
    /// matching entries the same way <see cref="RemoveQualifiedNameFromMissingObjects"/> does.
    /// </summary>
    /// <param name="node">The compound the rewrite was applied to.</param>
    /// <param name="ctx">The active translation context, supplying the decoration instance and the visited parents.</param>
    /// <param name="name">The qualified source name the rewrite resolved.</param>
    /// <param name="replacement">The name to record in place of the removed entries.</param>
    public static void ReplaceQualifiedNameInMissingObjects(
        ICompound node,
        TSqlToSnowContext ctx,
        ISqlName name,
        string replacement)
    {
        // Matching uses the same key as removal, so one replacement stands in for every spelling
        // that normalizes to the same qualified name.
        var writtenKey = WrittenKey(name);
        void ReplaceIn(ICompound compound)
        {
            var missingObjects = Decorations.GetMissingObjects(compound, ctx.ItemInstance);
            if (missingObjects == null)
            {
                return;
            }

            // The replacement is added only when something was removed, so a container that never
            // recorded the name gains no entry. Several matching spellings collapse into one
            // quoted entry.
            if (missingObjects.RemoveWhere(missingName => SameQualifiedName(missingName, writtenKey)) > 0)
            {
                missingObjects.Add($"\"{replacement}\"");
            }
        }

        ReplaceIn(node);
        foreach (var parent in ctx.GetParents())
        {
            ReplaceIn(parent);
        }
    }

    /// <summary>
    /// Whether the supplied recorded missing-object names already hold this reference, written in
    /// double quotes and compared ignoring case, either as the whole name or, for a qualified
    /// name, as its last part alone. The records are left untouched.
    /// </summary>
    /// <param name="missingObjects">The recorded missing-object names to query, or <c>null</c> when none were recorded.</param>
    /// <param name="name">The reference to look for, or <c>null</c> for no answer.</param>
    public static bool ContainsRecordedObject(IEnumerable<string>? missingObjects, ISqlName? name)
    {
        // A null list or name means no recorded match and no error.
        if (missingObjects == null || name == null)
        {
            return false;
        }

        var lookup = name.GetName(NameFormat.SnowScript);
        if (missingObjects.Contains($"\"{lookup}\"", StringComparer.OrdinalIgnoreCase))
        {
            return true;
        }

        // A qualified reference also matches an entry recorded under its last name part.
        var tailStart = lookup.LastIndexOf('.');
        // A trailing dot leaves an empty tail, so no lookup is made for it. For a.b.C the tail
        // lookup is "C".
        return tailStart >= 0 && tailStart < lookup.Length - 1
               && missingObjects.Contains($"\"{lookup[(tailStart + 1)..]}\"", StringComparer.OrdinalIgnoreCase);
    }

    private static ISymbolKey? WrittenKey(ISqlName name)
    {
        var normalized = name.Names
            .Select(CommonUtils.StripIdentifierDelimiters)
            .Where(part => part.Length > 0);
        // Empty parts are dropped before joining, so a name with parts "dbo" and "" and "T" keys
        // as dbo.T.
        return QualifiedKey(string.Join(".", normalized));
    }

    private static bool SameQualifiedName(string missingName, ISymbolKey? writtenKey)
    {
        // A null key or an empty recorded name never matches, so a wildcard-like empty entry
        // cannot remove everything.
        if (writtenKey == null || string.IsNullOrEmpty(missingName))
        {
            return false;
        }

        // A recorded name may carry double quotes: strip them and normalize through the key factory before comparing.
        return QualifiedKey(UnwrapRecordedSpelling(missingName)) is { } recordedKey
               && string.Equals(recordedKey.Key, writtenKey.Key, StringComparison.OrdinalIgnoreCase);
    }

    private static ISymbolKey? QualifiedKey(string spelling)
        => string.IsNullOrEmpty(spelling)
            ? null
            : TSqlSymbolKeyFactory.Instance.CreateKey(spelling);

    /// <summary>
    /// Strips a single pair of surrounding double quotes from a recorded name (after trimming),
    /// so a quoted entry such as <c>"Person.InvalidRelation"</c> is split into its parts without
    /// keeping the quotes.
    /// </summary>
    private static string UnwrapRecordedSpelling(string missingName)
    {
        var recorded = missingName.Trim();
        // Only a full pair is removed; one leading quote with no closing quote keeps the text
        // unchanged, and a lone '"' of length 1 is left as it is.
        return recorded.Length >= 2 && recorded[0] == '"' && recorded[^1] == '"'
            ? recorded[1..^1]
            : recorded;
    }
}
