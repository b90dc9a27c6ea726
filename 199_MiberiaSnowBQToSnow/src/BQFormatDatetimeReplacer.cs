/*
 * Applies the shared date-format conversion of BQDateFormatReplacerBase to BigQuery
 * FORMAT_DATETIME calls, adding no rules.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQFormatDatetimeReplacer : BQDateFormatReplacerBase
{
    protected override object SelectionKey => "FORMAT_DATETIME";
}
