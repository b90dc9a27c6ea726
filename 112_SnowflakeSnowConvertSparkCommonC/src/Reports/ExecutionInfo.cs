/*
 * Holds one run's metadata and scores as strings, ready for a row-based report. The constructor
 * sets every property to an empty string, except the timestamp, which gets the current UTC time.
 * As a result, no property starts out null. ExecutionInfoColumnNames lists 19 column names in the
 * same order as the 19 properties are declared. The last three properties are init-only, so they
 * can change only during construction.
 */
using System;
using System.Collections.Immutable;
using System.Text.Json;
using CsvHelper.Configuration.Attributes;
using CsvHelper.TypeConversion;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

public class ExecutionInfo
{
    /// <summary>
    /// This is an instance field, so each object builds its own list. If a property is added or
    /// reordered, this list must be updated to keep the names aligned by position.
    /// </summary>
    public readonly ImmutableList<string> ExecutionInfoColumnNames =
        ImmutableList.Create(
            "EXECUTION_ID",
            "EXECUTION_TIMESTAMP",
            "CUSTOMER_LICENSE",
            "TOOL_VERSION",
            "TOOL_NAME",
            "READINESS_SCORE",
            "PYTHON_READINESS_SCORE",
            "SCALA_READINESS_SCORE",
            "SQL_READINESS_SCORE",
            "THIRD_PARTY_READINESS_SCORE",
            "MARGIN_ERROR",
            "CLIENT_EMAIL",
            "MAPPING_VERSION",
            "CONVERSION_SCORE",
            "SESSION_ID",
            "COMPANY",
            "PROJECT_NAME",
            "PARSING_SCORE",
            "SNOWPARK_CONNECT_READINESS_SCORE");

    public ExecutionInfo()
    {
        ExecutionID = string.Empty;
        // ToString uses the current culture's format, so the text varies by machine locale.
        ExecutionTimestamp = DateTime.UtcNow.ToString();
        CustomerLicense = string.Empty;
        ToolVersion = string.Empty;
        ToolName = string.Empty;
        ReadinessScore = string.Empty;
        PythonReadinessScore = string.Empty;
        ScalaReadinessScore = string.Empty;
        SqlReadinessScore = string.Empty;
        MarginError = string.Empty;
        ClientEmail = string.Empty;
        MappingVersion = string.Empty;
        ConversionScore = string.Empty;
        SessionId = string.Empty;
        Company = string.Empty;
        ProjectName = string.Empty;
        ParsingScore = string.Empty;
        ThirdPartyReadinessScore = string.Empty;
        ScosReadinessScore = string.Empty;
    }

    public string ExecutionID { get; set; }

    public string ExecutionTimestamp { get; set; }

    public string CustomerLicense { get; set; }

    public string ToolVersion { get; set; }

    public string ToolName { get; set; }

    public string ReadinessScore { get; set; }

    public string PythonReadinessScore { get; set; }

    public string ScalaReadinessScore { get; set; }

    public string SqlReadinessScore { get; set; }

    public string ThirdPartyReadinessScore { get; set; }

    public string MarginError { get; set; }

    public string ClientEmail { get; set; }

    public string MappingVersion { get; set; }

    public string ConversionScore { get; set; }

    public string SessionId { get; set; }

    public string Company { get; set; }

    /// <summary>
    /// Init-only, so these values can be set only in an object initializer; the constructor's empty
    /// strings remain when none is given there.
    /// </summary>
    public string ProjectName { get; init; }

    public string ParsingScore { get; init; }

    public string ScosReadinessScore { get; init; }
}
