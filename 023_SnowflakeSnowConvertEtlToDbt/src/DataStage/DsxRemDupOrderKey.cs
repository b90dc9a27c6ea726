namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Clave de orden secundario para REMDUP: columna, sentido, sensibilidad a mayúsculas y posición de los nulos.
/// </summary>
public sealed record DsxRemDupOrderKey(
    string ColumnName,
    bool Descending,
    bool CaseInsensitive,
    DsxRemDupNullPlacement Nulls);
