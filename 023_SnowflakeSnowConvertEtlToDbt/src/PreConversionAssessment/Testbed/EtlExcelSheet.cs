using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// One worksheet of the reference workbook, kept as its object name and layout.
/// </summary>
public sealed record EtlExcelSheet(string Object, TestbedExcelFileLayout Layout);
