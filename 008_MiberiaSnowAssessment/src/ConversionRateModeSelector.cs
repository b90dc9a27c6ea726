/*
 * Turns the conversion-rate setting, read once from the migration data service, into a
 * ConversionRateMode by matching it against fixed alias sets while ignoring case, and falls back
 * to DEFAULT for anything else. The mode is worked out on the first read of ConversionRateMode and
 * cached. ConversionRateKey builds its prefix from that same cached value, so the key and the mode
 * always agree.
 */
namespace Miberia.Snow.Assessment;

/// <summary>
/// Selects the <see cref="ConversionRateMode"/> based on migration data settings.
/// </summary>
[Export(typeof(IConversionRateModeSelector))]
public class ConversionRateModeSelector : IConversionRateModeSelector
{
    /// <summary>
    /// Includes the enum's numeric value as text, so a setting holding that number also selects
    /// LoC, just as "lines" or "LOC" do.
    /// </summary>
    private static readonly HashSet<string> ConversionRateModeLoC = new(StringComparer.OrdinalIgnoreCase)
    {
        "LoC",
        "Line",
        "Lines",
        ((int)ConversionRateMode.LoC).ToString()
    };
    private static readonly HashSet<string> ConversionRateModeChar = new(StringComparer.OrdinalIgnoreCase)
    {
        "Char",
        "Chars",
        "Character",
        "Characters",
        ((int)ConversionRateMode.Char).ToString()
    };
    /// <summary>
    /// Captured only in the constructor, so a change to the service's setting afterwards is not
    /// seen.
    /// </summary>
    private readonly string conversionRateModeStr;
    private ConversionRateMode? conversionRateMode;

    /// <summary>
    /// Selects the <see cref="ConversionRateMode"/> based on migration data settings.
    /// </summary>
    [ImportingConstructor]
    public ConversionRateModeSelector(IMigrationDataService migrationDataService)
    {
        conversionRateModeStr = migrationDataService.ConversionRateMode;
    }

    /// <summary>
    /// Returns the conversion rate key.
    /// </summary>
    public string ConversionRateKey => ConversionRateModePrefix + "ConversionRate";

    /// <summary>
    /// Returns the count or lines conversion mode.
    /// </summary>
    public ConversionRateMode ConversionRateMode
    {
        get
        {
            // The nullable field doubles as the cache: null means the mode has not been resolved
            // yet.
            if (conversionRateMode != null)
                return conversionRateMode.Value;

            conversionRateMode = GetConversionRateMode();
            return conversionRateMode.Value;
        }
    }

    /// <summary>
    /// Every mode other than LoC yields "Character", so LoC gives the key "LoCConversionRate" and
    /// Char gives "CharacterConversionRate".
    /// </summary>
    private string ConversionRateModePrefix =>
        ConversionRateMode == ConversionRateMode.LoC ? "LoC" : "Character";

    private ConversionRateMode GetConversionRateMode()
    {
        if (ConversionRateModeLoC.Contains(conversionRateModeStr))
        {
            return ConversionRateMode.LoC;
        }
        if (ConversionRateModeChar.Contains(conversionRateModeStr))
        {

            return ConversionRateMode.Char;
        }

        // Settings that match neither set, such as "Words" or an empty string, end up here.
        return ConversionRateMode.DEFAULT;
    }
}
