/*
 * Pairs a log level with a message for per-file log records.
 */
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Arrange;

public readonly record struct TSqlLogEntry(LogLevel Level, string Message);
