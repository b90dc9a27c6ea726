/*
 * Pairs two asynchronous streams of validation detail: one with row-level results and one with
 * cell-level results.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions.Models.CloudDataValidation;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;

public sealed record ValidationResultDetailStreams(
    IAsyncEnumerable<RowValidationResultRow> RowResults,
    IAsyncEnumerable<CellValidationResultRow> CellResults);
