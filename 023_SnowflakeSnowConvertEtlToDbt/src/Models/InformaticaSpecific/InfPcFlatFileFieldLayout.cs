namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// Physical offset/length and control attributes of one source field, read from the PowerCenter
/// source definition. PhysicalOffset / PhysicalLength are null when absent.
/// </summary>
public sealed record InfPcFlatFileFieldLayout(int? PhysicalOffset, int? PhysicalLength, int Occurs, int FieldProperty);
