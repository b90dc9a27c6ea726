namespace Miberia.Snow.Assessment;

/// <summary>
/// Date time provider.
/// </summary>
[Export(typeof(IDateTimeProvider))]
public class DateTimeProvider : IDateTimeProvider
{
    /// <inheritdoc/>
    public DateTime GetDateTime()
    {
        // Local time, not UTC.
        return DateTime.Now;
    }
}
