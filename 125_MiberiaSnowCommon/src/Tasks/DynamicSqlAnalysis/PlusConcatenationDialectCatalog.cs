using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.Common.Tasks.DynamicSqlAnalysis;

/// <summary>Composes the plus-concatenation-dialect strategies handling one source language.</summary>
public static class PlusConcatenationDialectCatalog
{
    /// <summary>True when any of the dialects handles the language, so '+' there builds strings.</summary>
    public static bool BuildsString(IEnumerable<IPlusConcatenationDialect> dialects, SourceLanguage language) =>
        dialects.Any(dialect => dialect.Handles(language));
}
