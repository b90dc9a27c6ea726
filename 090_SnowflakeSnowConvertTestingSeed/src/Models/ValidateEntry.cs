using System.Globalization;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// One <c>validate:</c> entry (spec grammar in <c>FIXTURE_ENCODING.md</c>), complete:
/// <c>- key: &lt;string&gt;</c>, <c>- key: &lt;string&gt;, value: &lt;string&gt;</c>, or
/// <c>- { key: array_index, value: "&lt;i&gt;" }</c>, the positional row-set
/// selector under which <c>key</c> names a result-set column (the other half of the
/// storage-unit grammar — see <c>STORAGE_UNIT_CATALOG.md</c>).
///
/// The pre-existing runner
/// (<c>tools/testing/sql-validation/adapter.py</c>) recognizes only
/// <c>column_name</c>/<c>value</c>/<c>array_index</c>, so a trailing
/// <c>- column_name: &lt;column&gt;</c> key fails every validated replay step
/// (<c>schema_validation</c> failure without it).
/// </summary>
internal sealed record ValidateEntry(string Key, string? Value = null)
{
    /// <summary>
    /// Formats with the invariant culture, so the index text is the same under every locale, for
    /// example 12 gives "12".
    /// </summary>
    public static ValidateEntry ArrayIndex(int index) =>
        new("array_index", index.ToString(CultureInfo.InvariantCulture));
}
