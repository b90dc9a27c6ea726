/*
 * Applies the shared interval-add rewrite to DATE_ADD, TIME_ADD and TIMESTAMP_ADD calls.
 */
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQIntervalAddReplacer : BQIntervalAddReplacerBase
    {
        protected override object[] GetSelectionKeys()
        {
            return new object[] { "DATE_ADD", "TIME_ADD", "TIMESTAMP_ADD" };
        }
    }
}
