/*
 * Outcome values for converting a syntax node, passed to AddConversionRateEntry.
 */
namespace Miberia.Common.Contracts.AssessmentModel.Enums
{
    public enum ConversionResult
    {
        Success, Partial, NotSupported, Failed, Ignored
    }
}
