/*
 * Collects the usage totals for a report. Each score is stored twice: as a display label string
 * and as a nullable numeric value. Usage counts are strings. UsagesFullNameStats holds the
 * per-type rows and stays null until it is assigned.
 */
using System.Collections.Generic;
using CsvHelper.Configuration.Attributes;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

public sealed class ApiUsagesStats
{
    public string IdentifiedUsages { get; set; }
    public string ConvertedUsages { get; set; }

    public string SnowparkReadinessScoreLabel { get; set; }
    public double? SnowparkReadinessScoreValue { get; set; }

    public string PythonReadinessScoreLabel { get; set; }
    public double? PythonReadinessScoreValue { get; set; }

    public string ScalaReadinessScoreLabel { get; set; }
    public double? ScalaReadinessScoreValue { get; set; }

    public string ConversionScoreLabel { get; set; }
    public double? ConversionScoreValue { get; set; }

    public string ReadinessScoreMarginErrorLabel { get; set; }
    public double? ReadinessScoreMarginErrorValue { get; set; }

    public string CodeFilesWithUsages { get; set; }

    public IList<ApiUsageFullNameStat> UsagesFullNameStats { get; set; }
    
    public string SupportedUsages { get; set; }
    
    public string UnsupportedUsages { get; set; }
    
    public string ReadinessAndConversionScoreRemarks { get; set; }
}
