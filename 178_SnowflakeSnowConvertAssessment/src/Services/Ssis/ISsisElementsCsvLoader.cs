using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

/// <summary>
/// Parsing, validation, filtering and dedupe for the SSIS elements CSV.
/// </summary>
public interface ISsisElementsCsvLoader
{
    /// <summary>
    /// Loads, validates and partitions the elements CSV into components + package
    /// id-map + warning lines. The "cells must be a string; assess conventions"
    /// scan keys off the stripped column name, cell opened as a plain string;
    /// Dedupe keys on the raw first column name + value.
    /// </summary>
    Result<SsisElementsLoadResult> Load(string elementsCsvPath);
}
