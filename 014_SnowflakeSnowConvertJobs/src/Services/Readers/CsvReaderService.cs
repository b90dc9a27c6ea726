/*
 * Reads an entire CSV file into a typed record list with CsvHelper and wraps the outcome in a
 * Result; any exception is logged and returned as failure RPT0003.
 */
using System.Globalization;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Microsoft.Extensions.Logging;
using CsvHelper;
using CsvHelper.Configuration;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Readers;

public class CsvReaderService : ListReaderServiceBase
{
    /// <summary>
    /// Nulling these callbacks turns off CsvHelper's header, missing-field and bad-data checks, so
    /// mismatched or malformed rows don't throw.
    /// </summary>
    private static readonly CsvConfiguration DefaultConfig = new(CultureInfo.InvariantCulture)
    {
        HasHeaderRecord = true,
        HeaderValidated = null,
        MissingFieldFound = null,
        BadDataFound = null,
        TrimOptions = TrimOptions.Trim
    };

    private readonly CsvConfiguration _config;

    public CsvReaderService(ILogger<CsvReaderService> logger, CsvConfiguration? config = null) : base(logger)
    {
        _config = config ?? DefaultConfig;
    }

    public override Result<IReadOnlyList<TModel>> ReadAll<TModel>(string fileFullPath)
    {
        try
        {
            using var reader = new StreamReader(fileFullPath);
            using var csv = new CsvReader(reader, _config);

            // ToList reads every row before the using blocks dispose the reader and stream.
            var records = csv.GetRecords<TModel>().ToList();
            return Result<IReadOnlyList<TModel>>.Success(records);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex, "Failed to read CSV file: {FileFullPath}", fileFullPath);
            return Result<IReadOnlyList<TModel>>.Failure("RPT0003", ex.Message);
        }
    }
}
