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
		// TargetLanguages of this version has no SQL Server, Oracle or PL/pgSQL script targets (their
		// arms mapped them to SqlServer, Oracle and Postgres); its SnowScript is the Snowscript target.
		TargetLanguages.SnowScript => TargetFormat.Snowscript,
		_ => default
	};
}
