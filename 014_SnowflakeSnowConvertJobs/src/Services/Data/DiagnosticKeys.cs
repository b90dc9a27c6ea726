using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// The error codes of the data-migration configuration diagnostics, by what they report.
/// </summary>
public static class DiagnosticKeys
{
    /// <summary>The Iceberg target profile is not one of the official ones.</summary>
    public const string DMG0065IcebergProfileIsNotOfficial = ScErrors.DataMigration.IcebergConfigNotOfficial;

    /// <summary>The official Iceberg profile was not validated for this source.</summary>
    public const string DMG0082OfficialIcebergProfileNotValidatedForSource = ScErrors.DataMigration.IcebergShapeNotValidatedForSource;
}
