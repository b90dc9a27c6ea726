using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Whether a column whose mined spec is nullable must nevertheless generate
/// no NULLs because a template consumer reads it natively.
/// </summary>
/// <remarks>
/// <para>
/// The mined load's reader knows what the template does with a column's
/// values, not what the template does with the column itself. A read that
/// branches on NULL is material and travels on
/// <see cref="ArtifactColumn.ExcludesNull"/>; one that needs no branch at all
/// is invisible to it:
/// </para>
/// <code>item = row['key'].split('.')[0]</code>
/// <para>
/// lets NULL reach <c>.split</c>, which dereferences it. The mined spec
/// rightly records the column as nullable. The template consumer disagrees,
/// and its verdict outranks the mined flag.
/// </para>
/// </remarks>
internal sealed class ConsumerNonNull
{
    /// <summary>
    /// A non-nullable column already draws no NULLs, so it returns false with no diagnostic; a
    /// blank consumer name counts as no consumer.
    /// </summary>
    internal bool RefusesNulls(ArtifactColumn column, ICollection<string> diagnostics)
    {
        if (!column.Nullable || string.IsNullOrWhiteSpace(column.NonNullConsumer))
        {
            return false;
        }

        // The diagnostic is added only when the answer changes the draw.
        diagnostics.Add(
            $"Column '{column.Name}' generates no NULLs: "
                + $"'{column.NonNullConsumer}' reads it and cannot hold a NULL."
        );
        return true;
    }
}
