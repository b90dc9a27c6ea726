using System;
using System.Globalization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Resolves a column or UDT own base rendering to its representable
/// (CTE-domain) carrier identity through the source language's own mappings.
/// </summary>
public static class TestbedTargetType
{
    /// <summary>
    /// Folds a rendering through the language's own implicit-numeric defaulting,
    /// dialect-recognized type aliasing, and representable pair.
    /// Null when the type is not representable.
    /// </summary>
    public static (string Carrier, string Target)? Resolve(string? rendered, ILanguageMappings mappings)
    {
        if (string.IsNullOrWhiteSpace(rendered))
        {
            return null;
        }

        (string name, int? precision, int? scale, bool hasFacets) = Split(rendered);
        SqlType? type = mappings.ResolveTypeName(name);
        if (type is null)
        {
            return null;
        }

        (int precision, int scale)? defaults = precision is null
            ? mappings.ImplicitNumericFacets(type)
            : null;

        // Declared facets take priority. Implicit defaults apply only when no precision was
        // written, so a bare name still resolves to a concrete precision and scale.
        return mappings.RepresentableDomain(type, precision ?? defaults?.precision, scale ?? defaults?.scale);
    }

    /// <summary>
    /// Classifies a base rendering against the language's own neutral vocabulary for the
    /// non representable precision diagnostic, reported in the canonical form that
    /// facet declarations recorded with (unbounded declarations collapse to the bare
    /// type identifier).
    /// </summary>
    public static (string Name, string Canonical)? Neutral(string? rendered, ILanguageMappings mappings)
    {
        if (string.IsNullOrWhiteSpace(rendered))
        {
            return null;
        }

        (string name, int? precision, int? scale, bool hasFacets) = TestbedTargetType.Split(rendered);
        // Both an unknown type name and a type without a neutral entry give null, and no
        // diagnostic is reported.
        if (mappings.ResolveTypeName(name) is not { } type
            || !mappings.NeutralTypes.TryGetValue(type, out NeutralType? neutral))
        {
            return null;
        }

        return (neutral.Name, Canonical(neutral, precision, scale, hasFacets));
    }

    /// <summary>
    /// The canonical form matches how facet declarations were recorded. For example, a
    /// precision-and-scale type declared with precision 10 and no scale renders as Name(10,0).
    /// Unmatched cases give null despite the non-null return type.
    /// </summary>
    private static string Canonical(NeutralType neutral, int? precision, int? scale, bool hasFacets)
        => neutral.Facet switch
        {
            NeutralTypeFacet.None => neutral.Name,
            NeutralTypeFacet.Length when precision != null
                => FormattableString.Invariant($"{neutral.Name}({precision})"),
            NeutralTypeFacet.Length when hasFacets && neutral.Unbounded => neutral.Name,
            NeutralTypeFacet.Length => null!,
            NeutralTypeFacet.PrecisionScale when precision != null
                => FormattableString.Invariant($"{neutral.Name}({precision},{scale.GetValueOrDefault()})"),
            _ => null!,
        };

    private static (string Name, int? Precision, int? Scale, bool HasFacets) Split(string rendered)
    {
        string trimmed = rendered.Trim();
        int open = trimmed.IndexOf('(');
        if (open < 0)
        {
            return (trimmed, null, null, false);
        }

        string name = trimmed[..open].Trim();
        int close = trimmed.IndexOf(')', open);
        if (close < 0)
        {
            // With no closing parenthesis the facets count as present but unparsed, so HasFacets
            // is true and both numbers are null.
            return (name, null, null, true);
        }

        // Only the first two comma-separated parts are read. For "DECIMAL(18, 4)" this gives
        // precision 18 and scale 4; any further parts are ignored.
        string[] facets = trimmed[(open + 1)..close].Split(',');
        return (name, ParseFacet(facets, 0), ParseFacet(facets, 1), true);
    }

    /// <summary>
    /// NumberStyles.None rejects signs, spaces inside the digits and separators, so "-1" or "1,000"
    /// gives null rather than a number. A missing index also gives null.
    /// </summary>
    private static int? ParseFacet(string[] facets, int index)
        => index < facets.Length && int.TryParse(
            facets[index].Trim(),
            NumberStyles.None,
            CultureInfo.InvariantCulture,
            out int value)
                ? value
                : null;
}
