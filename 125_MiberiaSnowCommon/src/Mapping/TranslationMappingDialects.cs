using System.Collections.Generic;

namespace Miberia.Snow.Common.Mapping;

/// <summary>
/// The directional dialect pairs (<c>source->target</c>) for which translation
/// mappings are supported.
/// </summary>
internal static class TranslationMappingDialects
{
    /// <summary>
    /// Keys are exact "source-&gt;target" strings, and matching is ordinal and case-sensitive.
    /// </summary>
    internal static readonly HashSet<string> Supported = new()
    {
        "TSql->Snow",
        "RS->Snow",
        "Ora->Snow",
        "T12->SqlSnow",
    };
}
