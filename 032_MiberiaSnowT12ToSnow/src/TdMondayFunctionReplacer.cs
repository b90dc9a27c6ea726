/*
 * Reuses the on-or-before-weekday conversion for TD_MONDAY, supplying MONDAY as the target day.
 */
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdMondayFunctionReplacer : TdOnOrBeforeWeekdayFunctionReplacer
    {
        protected override object SelectionKey => "TD_MONDAY";

        protected override string SnowflakeDayName => "MONDAY";
    }
}
