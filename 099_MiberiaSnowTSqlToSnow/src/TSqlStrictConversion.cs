using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// A strict <c>CONVERT</c> (no meaningful style) the conversion visitor can
/// rewrite to <c>TRY_CAST</c> (UNF-600): the operand is a bare qualified
/// column reference, so the type-inference Stage-1 answer for its
/// table and column can be looked up.
/// </summary>
public sealed record TSqlStrictConversion(SqlQualifiedNameExprBase Operand, SqlDataType Target)
{
    /// <summary>The operand's leading name part (<c>row</c> for <c>row.COL</c>),
    /// with identifier delimiters stripped.</summary>
    public string Qualifier { get; } = QualifierOf(Operand);

    /// <summary>
    /// The qualifier is computed once at construction, because Operand cannot change on this
    /// record.
    /// </summary>
    private static string QualifierOf(SqlQualifiedNameExprBase operand)
    {
        // A reference with no left part gives a null Qualifier, not an empty string.
        var qualifier = operand.GetLeftPart()?.GetName();
        return qualifier == null ? null : CommonUtils.StripIdentifierDelimiters(qualifier);
    }
}
