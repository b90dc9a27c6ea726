using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common;

/// <summary>
/// Maps an "object or function not found" resolution to the issue that assesses it.
///
/// <para>The predicate tests the name recorded as missing in the current code unit, by ordinal
/// comparison ignoring case and identifier quoting.</para>
/// </summary>
public static class MissingObjectFunctionCallHelper
{
    /// <summary>
    /// Number of parts in a three-part name: database, schema, and name.
    /// </summary>
    private const int QualifiedNamePartCount = 3;

    /// <summary>
    /// Resolves the issue for a call: the missing-object/function issue when the call names a
    /// missing object, and the unsupported-function issue otherwise. Null inputs assess as unsupported.
    /// </summary>
    /// <param name="functionName">The called function or relation name.</param>
    /// <param name="hierarchy">The code unit hierarchy of the call.</param>
    /// <param name="itemInstance">The item carrying the missing-objects decoration.</param>
    /// <param name="useScope">The session's current database and schema.</param>
    /// <returns>The missing-object/function issue when the call names a miss; otherwise the
    /// unsupported-function issue.</returns>
    public static IssueName GetIssueName(
        string functionName,
        CodeUnitInformationHierarchy hierarchy,
        IDecorable itemInstance,
        ISqlUseScopeHandler? useScope = null)
    {
        return ReferencesMissingObject(functionName, hierarchy, itemInstance, useScope)
            ? IssueName.FunctionNotSupportedBecauseObjectIsMissing
            : IssueName.FunctionNotSupported;
    }

    /// <summary>
    /// Whether the call name was recorded as missing in the current code unit.
    ///
    /// <para>The match is exact up to identifier quoting and is directional: the call must name the
    /// missing entity. A call shorter than the entry never matches, so a call to <c>V.foo</c> is
    /// not matched by a missing <c>db.v.foo</c>, yet a call qualified by the use scope matches
    /// the fully qualified entry.</para>
    /// </summary>
    /// <param name="functionName">The called function name, possibly schema- or database-qualified.</param>
    /// <param name="hierarchy">The code unit hierarchy identifying the current unit.</param>
    /// <param name="itemInstance">The item whose decoration map carries the missing-objects collection.</param>
    /// <param name="useScope">The session's active database and schema, or null.</param>
    /// <returns>True when a recorded missing object is referenced by this call.</returns>
    public static bool ReferencesMissingObject(
        string functionName,
        CodeUnitInformationHierarchy hierarchy,
        IDecorable itemInstance,
        ISqlUseScopeHandler? useScope = null)
    {
        if (string.IsNullOrEmpty(functionName)
            || hierarchy is null
            || itemInstance is null)
        {
            return false;
        }

        ICompound? compound = hierarchy.GetCurrentCodeUnit()?.OriginalNode as ICompound;
        HashSet<string>? missingObjects = compound?.GetMissingObjects(itemInstance);

        return missingObjects is not null
            && MissingSetContains(missingObjects, functionName, useScope);
    }

    /// <summary>
    /// Whether a recorded missing-object entry names the call, exactly up to quoting and never more
    /// loosely than the call itself.
    /// </summary>
    /// <param name="entry">A recorded missing-object name.</param>
    /// <param name="functionName">The called function name, possibly qualified.</param>
    /// <param name="useScope">The session's current database and schema, or null.</param>
    /// <returns>True when the entry denotes the call.</returns>
    public static bool EntryNamesCall(string entry, string functionName, ISqlUseScopeHandler? useScope = null)
    {
        return EntryMatches(entry, NameManipulationUtils.RemoveDoubleQuotes(functionName), QualifyWithUseScope(SplitNameParts(functionName), useScope));
    }

    /// <summary>
    /// Tests whether any recorded missing-object entry names the call, exactly up to identifier
    /// quoting and never more loosely than the call itself.
    ///
    /// <para>The match is ordinal ignoring case and quoting, so <c>"fn"</c> matches
    /// <c>fn</c> and <c>"Gam7_1_5"</c> matches <c>Gam7_1_5</c>. A multi-part call matches only the
    /// same name qualified as recorded, so a call to <c>V.foo</c> never matches a missing
    /// <c>db.v.foo</c>, or vice versa. The one qualification is the session's use scope: a call
    /// written as <c>schema.object</c> matches a missing entry recorded as <c>db.schema.object</c>
    /// when that database is the current one.</para>
    /// </summary>
    private static bool MissingSetContains(
        HashSet<string> missingObjects,
        string functionName,
        ISqlUseScopeHandler? useScope)
    {
        // The quoted form is tried first because entries can be recorded wrapped in double quotes,
        // and it avoids building the split and qualified forms when the raw call already matches.
        if (missingObjects.Contains($"\"{functionName}\""))
        {
            return true;
        }

        string normalizedTarget = NameManipulationUtils.RemoveDoubleQuotes(functionName);
        // Computed once outside the lambda so the split and scope qualification are not repeated
        // for every entry in the set.
        var qualifiedTarget = QualifyWithUseScope(SplitNameParts(functionName), useScope);
        return missingObjects.Any(entry => EntryMatches(entry, normalizedTarget, qualifiedTarget));
    }

    /// <summary>
    /// Whether a recorded entry denotes the call: an exact ordinal match up to identifier quoting,
    /// or, when the call was qualified to the use scope, the same name with every part equal up to
    /// quoting. Never a prefix in either direction, so a call shorter or longer than the entry
    /// never matches.
    /// </summary>
    private static bool EntryMatches(
        string entry,
        string normalizedTarget,
        List<string>? qualifiedTarget)
    {
        // Stripping every double quote on both sides lets "fn" match fn, but a bracketed name
        // still compares literally here; brackets are only normalized in the part-by-part
        // comparison below.
        if (NameManipulationUtils.RemoveDoubleQuotes(entry)
            .Equals(normalizedTarget, System.StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        // A null qualified target means no use scope applied, so only the exact comparison above
        // can match; this keeps a short call from matching a longer entry.
        return qualifiedTarget is not null
            && SamePartsIgnoringDelimiters(SplitNameParts(UnwrapEntry(entry)), qualifiedTarget);
    }

    /// <summary>
    /// Prefixes the call's name parts with the session's current database and schema
    /// up to three parts.
    /// </summary>
    /// <param name="callParts">The call's dot-separated name parts, delimiters not removed.</param>
    /// <param name="useScope">The session's current database and schema, or null.</param>
    /// <returns>The call qualified with the use scope, or null when no scope applies.</returns>
    private static List<string>? QualifyWithUseScope(
        List<string> callParts,
        ISqlUseScopeHandler? useScope)
    {
        // Names that already have three or more parts are left as written, so a four-part call is
        // never qualified and can only match exactly.
        if (useScope is null || callParts.Count >= QualifiedNamePartCount)
        {
            return null;
        }

        string[] scopeParts = [useScope.Database, useScope.Schema];
        // For a one-part call this is 2, taking database and schema; for a two-part call it is 1,
        // taking only the database, so schema.object becomes db.schema.object.
        int missing = QualifiedNamePartCount - callParts.Count;
        // Empty scope parts are dropped, so with no current database a one-part call gets only the
        // schema and ends up with two parts, not three.
        var prefix = scopeParts
            .Take(missing)
            .Where(part => !string.IsNullOrEmpty(part))
            .Select(part => part)
            .ToList();

        // Returning null when no scope part was usable keeps the caller on the exact match alone.
        return prefix.Count == 0 ? null : [.. prefix, .. callParts];
    }

    /// <summary>
    /// Removes the double quotes wrapping a recorded entry.
    /// </summary>
    private static string UnwrapEntry(string entry)
    {
        // The length check keeps a lone quote character from being treated as both the opening and
        // closing quote.
        return entry.Length >= 2 && entry.StartsWith('"') && entry.EndsWith('"')
            ? entry[1..^1]
            : entry;
    }

    /// <summary>
    /// Splits a dot-separated name into its parts, leaving quoted identifiers intact including any
    /// dots inside them. The parts keep their delimiters for a later comparison to normalize.
    /// </summary>
    private static List<string> SplitNameParts(string name)
    {
        List<string> parts = [];
        System.Text.StringBuilder current = new();
        bool inQuotes = false;
        bool inBrackets = false;

        foreach (char character in name)
        {
            if (character == '.' && !inQuotes && !inBrackets)
            {
                parts.Add(current.ToString());
                current.Clear();
                continue;
            }

            // A double quote inside brackets is literal, so it must not toggle the quoted state;
            // likewise brackets inside quotes are ignored below.
            if (character == '"' && !inBrackets)
            {
                inQuotes = !inQuotes;
            }
            else if (character == '[' && !inQuotes)
            {
                inBrackets = true;
            }
            else if (character == ']' && !inQuotes)
            {
                inBrackets = false;
            }

            // Delimiters are kept in the part so the later comparison can strip them; only
            // separator dots are dropped.
            current.Append(character);
        }

        // The final part is always added, so an empty name yields one empty part and a trailing
        // dot yields a trailing empty part.
        parts.Add(current.ToString());
        return parts;
    }

    /// <summary>
    /// Whether two dot-separated name sequences name the same object with every identifier equal
    /// up to quoting and case. Equal counts are required, so a shorter sequence never matches a
    /// longer one and a longer never matches a shorter.
    /// </summary>
    private static bool SamePartsIgnoringDelimiters(List<string> left, List<string> right)
    {
        // Equal counts are checked before zipping because Zip stops at the shorter list and would
        // otherwise let a prefix match.
        return left.Count == right.Count
            && left.Zip(right).All(pair => CommonUtils
                .StripIdentifierDelimiters(pair.First)
                .Equals(CommonUtils.StripIdentifierDelimiters(pair.Second), System.StringComparison.OrdinalIgnoreCase));
    }
}
