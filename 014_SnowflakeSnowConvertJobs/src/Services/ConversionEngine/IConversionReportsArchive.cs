using System;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine;

/// <summary>
/// Archives the reports of a conversion run.
/// </summary>
public interface IConversionReportsArchive
{
    Result<string> Create(string projectRoot);
}
