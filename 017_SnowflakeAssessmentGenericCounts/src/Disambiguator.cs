/*
 * Picks one language configuration when several claim the same file extension. Check functions are
 * registered per (extension, technology name) pair; each one reads the file and answers Ok, Unkown
 * or Failed.
 */
namespace Snowflake.Assessment.GenericCounts;

internal class Disambiguator
{
	internal enum DisambiguatorResult
	{
		Ok,
		Unkown,
		Failed
	}

	/// <summary>
	/// Struct key compared field by field with default value equality, so extension and technology
	/// must match exactly, including case.
	/// </summary>
	private struct DisambiguatorKey
	{
		public DisambiguatorKey(string extension, string technology)
		{
			Extension = extension;
			Technology = technology;
		}

		public string Extension { get; }
		public string Technology { get; }
	}

	private Dictionary<DisambiguatorKey, Func<string, DisambiguatorResult>> disambiguatorDict;
	private LanguageConfiguration defaultLanguageConfiguration;

	public Disambiguator(LanguageConfiguration defaultLanguageConfiguration)
	{
		disambiguatorDict = new Dictionary<DisambiguatorKey, Func<string, DisambiguatorResult>>();
		this.defaultLanguageConfiguration = defaultLanguageConfiguration;

		AddDisambiguatorFunctionsToDictionnary();

	}

	private DisambiguatorResult SolveAmbiguity(string filePath, string extension, string technology)
	{
		var key = new DisambiguatorKey(extension, technology);
		if (disambiguatorDict.TryGetValue(key, out var result))
		{
			return result(filePath);
		}

		return DisambiguatorResult.Unkown;
	}

	private void AddDisambiguatorFunctionsToDictionnary()
	{
		disambiguatorDict.Add(new DisambiguatorKey("frm", "Visual Basic 6"), DisambiguatorFunctions.VB6FrmDisambiguator);
	}

	/// <summary>
	/// The first candidate answering Ok wins; failing that, the first candidate with no registered
	/// check; failing that, the default. Example: if a frm file's VB6 check answers Failed, a
	/// second frm candidate without a check is chosen, or the default if there is none.
	/// </summary>
	internal LanguageConfiguration GetLanguageConfiguration(string filePath, string extension, List<LanguageConfiguration> configurations)
	{
		LanguageConfiguration unkownLanguage = null;
		foreach (var langConfig in configurations)
		{
			var result = SolveAmbiguity(filePath, extension, langConfig.Name);
			switch (result)
			{
				case DisambiguatorResult.Ok:
					return langConfig;
				case DisambiguatorResult.Unkown:
					unkownLanguage = unkownLanguage ?? langConfig;
					break;
				default:
					break;
			}
		}

		return unkownLanguage ?? defaultLanguageConfiguration;
	}
}
