/*
 * Supplies TD_THURSDAY as the selection key and THURSDAY as the target day name, leaving the whole
 * rewrite to the shared on-or-before weekday replacer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdThursdayFunctionReplacer : TdOnOrBeforeWeekdayFunctionReplacer
    {
        protected override object SelectionKey => TdThursdaySelectionKey;
        protected override string SnowflakeDayName => ThursdayConst;

        private const string ThursdayConst = "THURSDAY";
        private const string TdThursdaySelectionKey = "TD_THURSDAY";
    }
}
