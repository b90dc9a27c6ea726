/*
 * Decides whether a value assigned to an object-element attribute fits that attribute's domain.
 * TryGetValueKind classifies the value into a value kind, and IsSameDomainStore passes that kind
 * to OraPackageTypeUseGrammar.FitsSlot. A value that cannot be classified is refused.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;

namespace Miberia.Snow.OraToSnow.Utilities;

/// <summary>
/// Checks that one unchanged value stored into an element attribute belongs to the attribute's domain.
/// Only literals, single parenthesized values and declared names are classified;
/// any other value is refused.
/// </summary>
public static class OraObjectElementStoreValueAdmission
{
    /// <summary>
    /// Each parenthesis layer uses one unit of depth, so a value wrapped in up to 15 single-item
    /// parentheses is unwrapped and deeper nesting is refused.
    /// </summary>
    private const int MaxValueDepth = 16;

    public static bool IsSameDomainStore(
        SqlExpr storedValue,
        OraPackageTypeDomain attributeDomain,
        IAnsiSymbolResolver symbolResolver)
        => TryGetValueKind(storedValue, symbolResolver, MaxValueDepth, out var kind)
            && OraPackageTypeUseGrammar.FitsSlot(kind, attributeDomain);

    private static bool TryGetValueKind(
        SqlExpr? storedValue,
        IAnsiSymbolResolver symbolResolver,
        int remainingDepth,
        out OraPackageTypeValueKind kind)
    {
        kind = OraPackageTypeValueKind.Unestablished;
        // A null value, or a value past the depth budget, fails and leaves kind as Unestablished.
        if (storedValue is null || remainingDepth <= 0)
            return false;

        // Host-name wrappers are stripped first, so the switch sees the inner expression.
        SqlExpr value = OraCollectionHelper.UnwrapHostName(storedValue);
        switch (value)
        {
            case SqlLiteralExpr:
                kind = OraPackageTypeUseGrammar.ClassifyLiteralKind(value);
                // A literal the grammar cannot classify is refused rather than accepted as
                // Unestablished.
                return kind != OraPackageTypeValueKind.Unestablished;

            case SqlParenthesizedExpr { Expr: { Count: 1 } exprs } parenthesized
                when exprs.First is { } parenthesizedValue:
                return TryGetValueKind(parenthesizedValue, symbolResolver, remainingDepth - 1, out kind);

            case SqlSingleNameExpr name:
                return TryGetDeclaredNameKind(name, symbolResolver, out kind);

            default:
                return false;
        }
    }

    private static bool TryGetDeclaredNameKind(
        SqlSingleNameExpr name,
        IAnsiSymbolResolver symbolResolver,
        out OraPackageTypeValueKind kind)
    {
        kind = OraPackageTypeValueKind.Unestablished;
        if (!OraCollectionSubscriptAdmission.TryGetDeclaredNameType(name, symbolResolver, out SqlSymbolType? type))
            return false;
        // Only two outcomes are accepted: proven-integral declarations become Numeric, and
        // declared types classified as Text become Text. Any other declared kind is refused,
        // including numeric declarations that are not proven integral.
        if (OraCollectionSubscriptAdmission.IsProvenIntegralDeclaration(type))
        {
            kind = OraPackageTypeValueKind.Numeric;
            return true;
        }
        if (OraPackageTypeUseGrammar.ClassifyDeclaredTypeKind(type?.Name) == OraPackageTypeValueKind.Text)
        {
            kind = OraPackageTypeValueKind.Text;
            return true;
        }
        return false;
    }
}
