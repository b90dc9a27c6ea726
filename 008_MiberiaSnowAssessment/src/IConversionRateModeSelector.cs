/*
 * Exposes the chosen conversion rate mode and its matching report key.
 */
namespace Miberia.Snow.Assessment;

public interface IConversionRateModeSelector
{
    ConversionRateMode ConversionRateMode { get; }
    string ConversionRateKey { get; }
}
