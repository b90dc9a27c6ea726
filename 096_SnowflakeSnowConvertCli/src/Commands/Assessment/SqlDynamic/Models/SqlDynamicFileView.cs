/*
 * Groups a file's code units under its filename, with a flag for whether their code is included.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Models.SqlDynamic;

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic.Models;

public sealed record SqlDynamicFileView(
    string Filename,
    IReadOnlyList<DynamicSqlCodeUnit> CodeUnits,
    bool IncludeCode);
