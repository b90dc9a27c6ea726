/*
 * Supplies overridable defaults for a to-char format transformation information provider: every
 * mapping collection starts empty, the mapping regex and phrase provider are null, and no regex
 * options are set. A subclass overrides only the members it needs.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public abstract class BaseEtlToCharDateFormatInformationProvider : IToCharFormatTransformationsInformationProvider
{
    public virtual RegexOptions DefaultCaseOption
    {
        get => RegexOptions.None;
    }

    public virtual Regex? FormatElementsToFunctionMappingsRegex
    {
        get => null;
    }

    public virtual IFormatTransformationsInformationProvider? FormatPhraseInformationProvider
    {
        get => null;
    }

    /// <summary>
    /// Throws for every input unless overridden, which matches the default
    /// CaseSensitiveFormatElements set being empty.
    /// </summary>
    public virtual string GetCaseSensitiveFormatElementResultCase(string formatElement) =>
        throw new NotImplementedException(
            "Case sensitive format elements are not supported by default."
        );

    /// <summary>
    /// Each provider object gets its own empty collections, because these initializers run once per
    /// construction.
    /// </summary>
    public virtual Dictionary<string, string> DirectFormatMappings { get; } = [];
    public virtual Dictionary<string, string> AmbiguousFormatElementsMatchingRegex { get; } = [];
    public virtual HashSet<string> UnsupportedFormatElements { get; } = [];
    public virtual HashSet<string> CaseSensitiveFormatElements { get; } = [];
    public virtual HashSet<string> VariableLengthResultUDFs { get; } = [];
    public virtual Dictionary<string, int> SpecificFormatVariableLengthResultUDFs { get; } = [];
    public virtual Dictionary<string, string> FormatElementsToFunctionMappings { get; } = [];

    /// <summary>
    /// Unlike the other dictionaries, keys here match regardless of case, so "yyyy" and "YYYY" find
    /// the same entry.
    /// </summary>
    public virtual Dictionary<string, Func<SqlExpr, SqlExpr>> FormatElementsToInlineMappings
    {
        get;
    } = new(StringComparer.OrdinalIgnoreCase);
}
