namespace Miberia.Snow.Common.Tasks.Transformation.Idempotent;

/// <summary>
/// In-memory mirror of one row from the core-migration-registry that the
/// idempotent guard cares about, detached from the registry implementation.
/// </summary>
/// <param name="AbsoluteConvertedPath">Normalized absolute path of the converted output.</param>
/// <param name="StoredChecksum">Checksum recorded for the converted output, or <c>null</c> when not recorded.</param>
/// <param name="ConversionUpdatedAt">Timestamp of the last conversion write, or <c>null</c> when never converted.</param>
/// <param name="ResyncUpdatedAt">Timestamp of the last resync write, or <c>null</c> when never resynced.</param>
/// <param name="ConversionConverterVersion">Converter version recorded with the conversion write.</param>
public sealed record ConversionSnapshotEntry(
    string AbsoluteConvertedPath,
    string? StoredChecksum,
    DateTimeOffset? ConversionUpdatedAt,
    DateTimeOffset? ResyncUpdatedAt,
    string? ConversionConverterVersion);
