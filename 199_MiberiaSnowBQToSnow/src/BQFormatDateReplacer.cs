/*
 * Applies the shared date-format conversion of BQDateFormatReplacerBase to BigQuery FORMAT_DATE
 * calls.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQFormatDateReplacer : BQDateFormatReplacerBase
{
    protected override object SelectionKey => "FORMAT_DATE";
}
