/*
 * Applies the shared interval-subtract rewrite to DATE_SUB, TIME_SUB and TIMESTAMP_SUB calls.
 */
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQIntervalSubReplacer : BQIntervalSubReplacerBase
    {
        protected override object[] GetSelectionKeys()
        {
            return new object[] { "DATE_SUB", "TIME_SUB", "TIMESTAMP_SUB" };
        }
    }
}
