using System;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Writes the summary of a conversion run.
/// </summary>
public interface IConversionSummaryWriter
{
    Result<string> Write(string projectRoot, DateTime? notBeforeUtc);
}
