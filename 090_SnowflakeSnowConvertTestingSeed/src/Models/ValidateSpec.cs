using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Step <c>validate:</c> value, resolved at deserialization: the spec's
/// flag-OR-entry-list contract (<c>validate: true</c> = compare with default keys,
/// <c>validate: false</c> = skip, <c>validate:</c> <c>- key: &lt;string&gt;</c>/<c>value: &lt;string&gt;</c>
/// entry list = compare per the comparison-key grammar in <c>FIXTURE_ENCODING.md</c>
/// under Replay commands).
/// Untyped on read so two historically shipped shapes load too —
/// <c>- column_name: &lt;column&gt;</c> (rejected at <see cref="ValidateEntry"/>) and the
/// ETL bundles' <c>validate: AUTO</c>/<c>true</c>/<c>default</c> (absence under this schema).
/// Absence (<c>validate</c> unset) is the default-key comparison too, like SnowConvert's
/// own seed-generator step builder.
/// </summary>
internal sealed class ValidateSpec
{
    /// <summary>
    /// Private, so the factories below are the only way to build one, and at most one of Flag and
    /// Entries is set.
    /// </summary>
    private ValidateSpec(bool? flag, IReadOnlyList<ValidateEntry>? entries)
    {
        // A null flag means the list form applies.
        Flag = flag;
        Entries = entries;
    }

    /// <summary>
    /// The same as Of(false).
    /// </summary>
    public static ValidateSpec Skip() => new(flag: false, entries: null);

    public static ValidateSpec Of(bool validate) => new(flag: validate, entries: null);

    /// <summary>
    /// Copies the sequence right away, so later changes to the caller's source do not reach this
    /// spec.
    /// </summary>
    public static ValidateSpec List(IEnumerable<ValidateEntry> entries) =>
        new(flag: null, entries: entries.ToList());

    /// <summary>One <c>array_index</c> entry per catalogued result set, so a
    /// multi-set catalog yields one passing step per catalogued storage unit.
    /// Serializes back as
    /// <c>- { key: array_index, value: "0" }, - { key: array_index, value: "1" }</c>.</summary>
    public static ValidateSpec ForArrayResultSets(int count) =>
        List(Enumerable.Range(0, count).Select(ValidateEntry.ArrayIndex));

    /// <summary>
    /// Null when the spec came from an entry list.
    /// </summary>
    public bool? Flag { get; }
    /// <summary>
    /// Null for the flag form; can be an empty list but never null in the list form.
    /// </summary>
    public IReadOnlyList<ValidateEntry>? Entries { get; }
}
