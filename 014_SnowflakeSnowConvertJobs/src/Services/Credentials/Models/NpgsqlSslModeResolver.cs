using Npgsql;

namespace Snowflake.SnowConvert.Jobs.Services.Credentials.Models;

/// <summary>
/// Resolves a saved PostgreSQL SSL mode to an Npgsql <see cref="SslMode"/>, failing safe:
/// a profile without a usable named mode resolves to <see cref="SslMode.Require"/>.
/// </summary>
public static class NpgsqlSslModeResolver
{
    /// <summary>
    /// Whether the stored SSL mode text names one of the Npgsql named modes. Raw integers
    /// are deliberately rejected.
    /// </summary>
    public static bool TryParseNamed(string? value, out SslMode mode)
    {
        // Every failure path leaves mode at its default value.
        mode = default;

        if (string.IsNullOrWhiteSpace(value))
        {
            return false;
        }

        var text = value!.Trim();

        // Numeric text is refused up front because Enum.TryParse would otherwise accept it as an
        // enum value.
        if (int.TryParse(text, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out _))
        {
            return false;
        }

        // The IsDefined check also drops combined or otherwise undefined values that Enum.TryParse
        // lets through.
        if (!Enum.TryParse(text, ignoreCase: true, out mode) || !Enum.IsDefined(mode))
        {
            mode = default;
            return false;
        }

        return true;
    }

    /// <summary>
    /// <see cref="TryParseNamed"/>, falling back to <see cref="SslMode.Require"/> for null,
    /// empty, unparseable, or raw-integer text.
    /// </summary>
    public static SslMode ParseOrRequire(string? value) =>
        TryParseNamed(value, out var mode) ? mode : SslMode.Require;
}
