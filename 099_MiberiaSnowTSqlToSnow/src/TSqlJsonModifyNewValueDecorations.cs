using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Utils;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Statement decorations for JSON_MODIFY with a non-string-constant new_value.
/// </summary>
public static class TSqlJsonModifyNewValueDecorations
{
    /// <summary>
    /// The flag sits on the statement, not the expression, so one mark covers every JSON_MODIFY in
    /// that statement.
    /// </summary>
    private const long NewValueReadsColumnKey = 639303089743310113L;

    /// <summary>Mark a statement as reading a source column in its JSON_MODIFY
    /// new_value (e.g. t.x).</summary>
    public static void MarkJsonModifyNewValueReadsColumn(this ICompound statement, IDecorable instance)
        => statement.SetDecoration(instance, NewValueReadsColumnKey, true);

    /// <summary>Does the statement read a source column in its JSON_MODIFY
    /// new_value?</summary>
    public static bool HasJsonModifyNewValueReadingColumn(this ICompound statement, IDecorable instance)
        => statement.GetDecoration(instance, NewValueReadsColumnKey, false);
}
