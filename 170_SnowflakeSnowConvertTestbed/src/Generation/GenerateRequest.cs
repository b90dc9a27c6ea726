/*
 * Carries one generation run's inputs as an immutable record; only the project root and workspace
 * are required.
 */
using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Testbed.Generation;

public sealed record GenerateRequest(string ProjectRoot, string Workspace)
{
	public int? Rows { get; init; }

	public int? Seed { get; init; }

	public SourceDialect? SourceDialect { get; init; }

	public IReadOnlyCollection<string>? ObjectRequests { get; init; }

	public DateOnly? RunDate { get; init; }

	/// <summary>
	/// Uppercase MM is month; lowercase mm would parse minutes.
	/// </summary>
	public const string RunDateFormat = "yyyy-MM-dd";
}
