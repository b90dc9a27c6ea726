using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Caps a column's character budget at what a template consumer reads.
/// </summary>
/// <remarks>
/// <para>
/// The mined load's reader knows what its template does with a column's
/// values, not what a connector's parameter buffer can hold. A value the
/// consumer truncates silently is invisible to the reader, so the mined
/// declaration stands and the buffer does not:
/// </para>
/// <code>Script.ScriptPublicMessage = "Processing " + row["FileName"] + ".txt";</code>
/// <para>
/// binds a batch-length buffer to FileName, the message carries the whole
/// name, and the task fails with "Script Public Message is too long".
/// A column with no declared width is capped as well.
/// </para>
/// </remarks>
internal sealed class ConsumerStringWidth
{
    internal int? Resolve(ArtifactColumn column, ICollection<string> diagnostics)
    {
        // A binary column, a consumer with no positive width, or a declared width already within
        // the consumer's width keeps the declared precision; an undeclared width is capped.
        if (
            column == null
            || !column.IsString
            || column.IsBinary
            || column.ConsumerType is not { MaxLength: > 0 and var width } consumer
            || column.Precision is { } declared && declared <= width
        )
        {
            // A null column yields null instead of throwing.
            return column?.Precision;
        }

        diagnostics.Add(
            $"Column '{column.Name}' is drawn at most {width} characters: "
                + $"'{consumer.Consumer}' reads it as {consumer.SourceType} of {width}."
        );
        return width;
    }
}
