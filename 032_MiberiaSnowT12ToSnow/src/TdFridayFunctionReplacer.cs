/*
 * Selects TD_FRIDAY calls and hands them to the shared on-or-before-weekday rewrite, with FRIDAY
 * as the target day name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdFridayFunctionReplacer : TdOnOrBeforeWeekdayFunctionReplacer
    {
        protected override object SelectionKey => "TD_FRIDAY";
        protected override string SnowflakeDayName => "FRIDAY";
    }
}
