using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Assessment.Services.Ssis;

	/// <summary>
	/// Single shared serializer options instance for the SSIS assessment
	/// JSON: indented, snake_case property names, non-ASCII characters
	/// written as is.
	/// </summary>
	public static class SsisJsonOptions
	{
		public static readonly JsonSerializerOptions Default = Build();

		private static JsonSerializerOptions Build() => new JsonSerializerOptions
		{
			// UnsafeRelaxedJsonEscaping stops System.Text.Json from escaping
			// every non-ASCII character to \uXXXX, keeping the file readable.
			WriteIndented = true,
			PropertyNamingPolicy = JsonNamingPolicy.SnakeCaseLower,
			PropertyNameCaseInsensitive = true,
			DefaultIgnoreCondition = JsonIgnoreCondition.Never,
			Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
			Converters = { new EtlIssueDetailsDictionaryConverter() }
		};
	}
