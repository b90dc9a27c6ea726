using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Snow.Constants;

namespace Miberia.Snow.ConversionTool.Tasks.Builders;

/// <summary>
/// Convenience methods for <see cref="WorkerExecutionParameters"/> used by the conversion builders.
/// </summary>
internal static class ConversionParameterHelpers
{
	/// <summary>
	/// Returns the <see cref="TargetLanguages"/> value for the "PLTargetLanguage" parameter.
	/// Defaults to <see cref="TargetLanguages.Pandas"/> when the parameter is missing or unrecognised.
	/// </summary>
	internal static TargetLanguages GetTargetLanguage(string language) =>
		Enum.TryParse<TargetLanguages>(language, out var lang) ? lang : TargetLanguages.Pandas;

	/// <summary>
	/// Returns <c>true</c> when dynamic SQL analysis is enabled (the default) and the target language is not Spark.
	/// </summary>
	internal static bool IsDynamicSqlAnalysisEnabled(WorkerExecutionParameters executionParameters)
	{
		// The flag is checked first, so a disabled flag wins regardless of the target language.
		var isEnabled = executionParameters.GetAdditionalFlagParameter("EnableDynamicSqlAnalysis", true);
		if (!isEnabled)
		{
			return false;
		}

		// When the parameter is absent the default SparkSql parses to a value other than Spark, so
		// analysis stays enabled; only an explicit Spark value turns it off.
		var language = executionParameters.GetAdditionalParameter("PLTargetLanguage", TargetLanguages.SparkSql.ToString());
		return GetTargetLanguage(language) != TargetLanguages.Spark;
	}
}
