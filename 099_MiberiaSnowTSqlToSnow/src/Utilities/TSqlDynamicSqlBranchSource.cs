using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Common.DynamicSql.Tree;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// Decodes the <c>~src=</c> branch origin marker found in rendered T-SQL output.
/// </summary>
public static class TSqlDynamicSqlBranchSource
{
    /// <summary>
    /// The captured text uses the Base64 alphabet, and the match stops at the first character
    /// outside it.
    /// </summary>
    private static readonly Regex BranchSourcePattern = new(
        "~src=([A-Za-z0-9+/=]+)",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Recovers the full original dynamic-expression branch from a rendered SSC comment.
    /// </summary>
    public static bool TryRead(
        ICompound node,
        AstLocatorToken locator,
        [NotNullWhen(true)] out string sourceSql)
    {
        // The node is pretty-printed with its comments so the marker can be found in the text.
        return TryDecode(
            CommonUtils.PrettyPrint(
                node,
                locator,
                true,
                false),
            out sourceSql);
    }

    /// <summary>
    /// Recovers the full original dynamic-expression branch from rendered text.
    /// </summary>
    public static bool TryDecode(string rendered, [NotNullWhen(true)] out string sourceSql)
    {
        sourceSql = null;
        Match match = BranchSourcePattern.Match(rendered);
        if (!match.Success)
        {
            return false;
        }

        // Only the first marker in the text is used. A payload that fails to decode gives false
        // rather than an exception.
        sourceSql = DynamicSqlBlockMarker.SourceCodec.Decode(
            match.Groups[1].Value);
        return sourceSql != null;
    }
}
