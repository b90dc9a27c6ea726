namespace Miberia.Snow.Assessment;

using System;

///<summary>
/// Static class that contains constants and methods to convert from minutes to hours.
///</summary>
public static class TimeConverter
{
    /// <summary>
    /// A double constant keeps the division floating point, so 90 minutes gives 1.5 hours, not 1.
    /// </summary>
    const double MinutesInHour = 60;
    /// <summary>
    /// Convert from minutes to hours.
    /// </summary>
    /// <param name="minutes"> Minutes to convert.</param>
    /// <returns> The corresponding value in hours.</returns>
    public static double MinutesToHours(double minutes)
    {
        // Negative and fractional minutes pass straight through, for example -30 gives -0.5.
        return minutes / MinutesInHour;
    }
}
