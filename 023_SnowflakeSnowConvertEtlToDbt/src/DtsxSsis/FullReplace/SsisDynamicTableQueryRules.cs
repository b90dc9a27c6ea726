/*
 * Scans every descendant compound of a query tree and stops at the first rejected node. Node kinds
 * are matched by substrings of their runtime type name. Function calls and bare names are compared
 * by their simple name, ignoring case.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

/// <summary>
/// Dynamic Table query constructs, following the reference at SourceUrl (retrieved RetrievedOn).
/// SAMPLE/TABLESAMPLE, external functions, ANY_VALUE and CURRENT_USER/CURRENT_ACCOUNT are rejected;
/// all other SQL is not rejected here.
/// </summary>
public static class SsisDynamicTableQueryRules
{
    public const string SourceUrl = "https://docs.snowflake.com/en/user-guide/dynamic-tables-supported-queries";
    public const string RetrievedOn = "2026-10-15";

    public static bool TryAccept(ICompound root, out SsisFullReplaceDecisionCode code, out string detail)
    {
        System.ArgumentNullException.ThrowIfNull(root);

        foreach (var node in root.DescendentCompounds(false))
        {
            var type = node.GetType().Name;
            if (type.Contains("Sample", System.StringComparison.Ordinal)
                || type.Contains("ExternalFunction", System.StringComparison.Ordinal))
            {
                code = SsisFullReplaceDecisionCode.R12;
                // A type name holding both substrings reports "Sample", matching the order of the
                // test above.
                detail = type.Contains("Sample", System.StringComparison.Ordinal) ? "Sample" : "ExternalFunction";
                return false;
            }

            // Both a function call's name and a standalone name node are checked, so a rejected
            // name is caught with or without call syntax.
            ISqlName? name = node switch
            {
                SqlFunctionExpr function when function.Name is ISqlName n => n,
                SqlName named => named,
                _ => null,
            };
            if (name != null
                && IsRejectedFunction(name.GetName(NameFormat.Simple), out detail))
            {
                code = SsisFullReplaceDecisionCode.R12;
                return false;
            }
        }

        code = SsisFullReplaceDecisionCode.Promoted;
        detail = "Accepted";
        return true;
    }

    /// <summary>
    /// Returns a new fixed list of construct labels with a rejection flag. The four flagged true
    /// match the checks in TryAccept; the others pass.
    /// </summary>
    public static IReadOnlyList<(string Construct, bool RejectedInV1)> Matrix() => new[]
    {
        ("Sample", true),
        ("ExternalFunction", true),
        ("AnyValue", true),
        ("CurrentUser", true),
        ("Select", false),
        ("Join", false),
        ("Union", false),
        ("GroupBy", false),
        ("Window", false),
        ("Pivot", false),
        ("CurrentTimestamp", false),
        ("Random", false),
        ("Sequence", false),
    };

    /// <summary>
    /// Returns the detail label used for the rejection, or an empty string with false for any other
    /// name.
    /// </summary>
    private static bool IsRejectedFunction(string simple, out string detail)
    {
        if (simple.Equals("ANY_VALUE", StringComparison.OrdinalIgnoreCase))
        {
            detail = "AnyValue";
            return true;
        }
        if (simple.Equals("CURRENT_USER", StringComparison.OrdinalIgnoreCase)
            || simple.Equals("CURRENT_ACCOUNT", StringComparison.OrdinalIgnoreCase))
        {
            detail = "CurrentUser";
            return true;
        }

        detail = string.Empty;
        return false;
    }
}
