using Miberia.Snow.Constants;
using Snowflake.SnowConvert.CodeUnitRegistry;
namespace Miberia.Snow.Assessment;

/// <summary>
/// Extensions for <see cref="TargetLanguages"/>
/// </summary>
public static class TargetLanguagesExtensions
{
	/// <summary>
	/// Converts <see cref="TargetLanguages"/> to <see cref="TargetFormat"/>
	/// </summary>
	/// <param name="targetLanguage">The target language</param>
	public static TargetFormat? ToTargetFormat(this TargetLanguages targetLanguage) => targetLanguage switch
	{
		TargetLanguages.SqlServerTransactSql => TargetFormat.SqlServer,
		TargetLanguages.OracleSql => TargetFormat.Oracle,
		TargetLanguages.PlpgSql => TargetFormat.Postgres,
		TargetLanguages.SnowConvertScript => TargetFormat.Snowscript,
		_ => default
	};
}
