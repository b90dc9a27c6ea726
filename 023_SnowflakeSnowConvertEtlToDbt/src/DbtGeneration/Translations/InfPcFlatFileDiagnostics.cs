/*
 * Builds lists of issue names with their message arguments for flat-file sources and targets,
 * leaving the reporting to callers. Each method returns early with only the fixed-width issue when
 * the file is not delimited and the caller's flag says fixed width is not handled. Otherwise it
 * runs independent checks of code page, text qualifier and other options, and the result is an
 * empty list when none apply.
 */
using System;
using System.Collections.Generic;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;

/// <summary>
/// Maps Pc flat-file source/target metadata to Pc-family issues.
/// Parameters are in declaration order so they match the message place-holders.
/// </summary>
internal static class InfPcFlatFileDiagnostics
{
    /// <summary>
    /// Source-side diagnostics.
    /// </summary>
    internal static IReadOnlyList<(IssueName, object[])> ForSource(InfPcFlatFileSource source, bool slicesFixedWidth = false)
    {
        // Short-circuit: a non-delimited source that the caller does not slice yields exactly one
        // issue, and no other check runs.
        if (!source.IsDelimited && !slicesFixedWidth)
        {
            return new List<(IssueName, object[])>
            {
                (IssueName.InformaticaPcFlatFileFixedWidthNotSupported, new object[] { source.Name })
            };
        }

        var issues = new List<(IssueName, object[])>();
        // Even when the caller slices fixed width, a source that is neither delimited nor line
        // sequential still gets the fixed-width issue, and the remaining checks continue.
        if (!source.IsDelimited && !source.IsLineSequential)
        {
            issues.Add((IssueName.InformaticaPcFlatFileFixedWidthNotSupported, new object[] { source.Name }));
        }

        // Only a code page that is present but has no known encoding is flagged; a missing code
        // page raises nothing.
        if (!string.IsNullOrEmpty(source.CodePage)
            && !FlatFileStageHelper.CodePageToEncoding.ContainsKey(source.CodePage))
        {
            issues.Add((IssueName.InformaticaPcFlatFileUnmappedCodePage, new object[] { source.CodePage }));
        }

        if (HasUndecodableTextQualifier(source.TextQualifier))
        {
            issues.Add((IssueName.InformaticaPcFlatFileUnsupportedTextQualifier, new object[] { source.TextQualifier }));
        }

        if (source.IsIndirectListFile)
        {
            issues.Add((IssueName.InformaticaPcFlatFileIndirectListFileBound, Array.Empty<object>()));
        }

        return issues;
    }

    /// <summary>
    /// Target-side diagnostics.
    /// </summary>
    internal static IReadOnlyList<(IssueName, object[])> ForTarget(InfPcFlatFileTarget target, bool unloadsFixedWidth = false)
    {
        if (!target.IsDelimited && !unloadsFixedWidth)
        {
            return new List<(IssueName, object[])>
            {
                (IssueName.InformaticaPcFlatFileTargetFixedWidthNotSupported, new object[] { target.Name })
            };
        }

        var issues = new List<(IssueName, object[])>();
        if (HasUndecodableTextQualifier(target.TextQualifier))
        {
            issues.Add((IssueName.InformaticaPcFlatFileUnsupportedTextQualifier, new object[] { target.TextQualifier }));
        }

        if (target.AppendIfExists)
        {
            issues.Add((IssueName.InformaticaPcFlatFileTargetAppendNotSupported, new object[] { target.Name }));
        }

        // Unlike the source side, an unknown target code page is not reported; only a known one
        // whose encoding is not UTF8 (case-insensitive) is, with both code page and encoding as
        // arguments.
        if (!string.IsNullOrWhiteSpace(target.CodePage)
            && FlatFileStageHelper.CodePageToEncoding.TryGetValue(target.CodePage, out var codePage)
            && !string.Equals(codePage, "UTF8", StringComparison.OrdinalIgnoreCase))
        {
            issues.Add((IssueName.InformaticaPcFlatFileTargetEncodingNotSupported, new object[] { target.CodePage, codePage }));
        }

        if (!string.IsNullOrWhiteSpace(target.EscapeCharacter))
        {
            issues.Add((IssueName.InformaticaPcFlatFileTargetEscapeCharNotSupported, new object[] { target.EscapeCharacter }));
        }

        return issues;
    }

    /// <summary>
    /// True when a text qualifier is present, is not NONE, and cannot be decoded.
    /// </summary>
    private static bool HasUndecodableTextQualifier(string textQualifier)
    {
        // A blank qualifier or NONE is never an issue; otherwise the qualifier is flagged only
        // when decoding returns null.
        if (string.IsNullOrWhiteSpace(textQualifier)) return false;
        if (string.Equals(textQualifier, "NONE", StringComparison.OrdinalIgnoreCase)) return false;
        return FlatFileStageHelper.DecodeTextQualifier(textQualifier) == null;
    }
}
