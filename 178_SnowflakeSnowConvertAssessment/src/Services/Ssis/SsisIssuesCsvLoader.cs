/*
 * Loads every row of the ETL issues CSV as SsisIssueRow through the list reader. A reader failure
 * becomes an ASM0004 failure that carries the reader's message, or "unknown error" when there is
 * none.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

	/// <summary>
	/// Thin wrapper over IListReaderService that loads the ETL issues CSV.
	/// </summary>
	public sealed class SsisIssuesCsvLoader : ISsisIssuesCsvLoader
	{
		private readonly IListReaderService _csvReader;
		private readonly ILogger<SsisIssuesCsvLoader> _logger;

		public SsisIssuesCsvLoader(
			IListReaderService csvReader,
			ILogger<SsisIssuesCsvLoader> logger)
		{
			ArgumentNullException.ThrowIfNull(csvReader);
			ArgumentNullException.ThrowIfNull(logger);
			_csvReader = csvReader;
			_logger = logger;
		}

		public Result<IReadOnlyList<SsisIssueRow>> Load(string issuesCsvPath)
		{
			// A null, empty or whitespace path throws ArgumentException before any read.
			ArgumentException.ThrowIfNullOrWhiteSpace(issuesCsvPath);

			var readResult = _csvReader.ReadAll<SsisIssueRow>(issuesCsvPath);
			if (!readResult.Ok)
			{
				return Result<IReadOnlyList<SsisIssueRow>>.Failure(
					"ASM0004",
					"Failed to load ETL Issues CSV: " + (readResult.Error?.Message ?? "unknown error"));
			}

			// A success with null Data throws rather than returning a failure result.
			return Result<IReadOnlyList<SsisIssueRow>>.Success(
				readResult.Data ?? throw new InvalidOperationException("ReadAll returned Ok but Data is null"));
		}
	}
