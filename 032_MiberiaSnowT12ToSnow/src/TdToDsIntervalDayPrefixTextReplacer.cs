using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Folds captured day interval literal parts back into a Snowflake DAY_SECOND literal.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToDsIntervalDayPrefixTextReplacer : TdToDsIntervalDayPrefixTextReplacerBase
{
    /// <summary>
    /// Negative zero days are rejected here, so that form is not folded by this rule.
    /// </summary>
    protected override bool AdmitsDayField(string dayField) =>
        !IsNegativeZeroDayField(dayField);

    protected override SqlExpr CompleteIntervalText(SqlExpr intervalText) => intervalText;
}
