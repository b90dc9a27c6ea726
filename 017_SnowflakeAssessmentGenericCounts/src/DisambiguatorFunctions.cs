/*
 * Decides whether a frm file is a Visual Basic 6 form: blank lines are skipped and only the first
 * non-blank line is checked for a case-insensitive "version " prefix. An empty or all-blank file
 * answers Failed.
 */
namespace Snowflake.Assessment.GenericCounts;

internal static class DisambiguatorFunctions
{
	internal static Disambiguator.DisambiguatorResult VB6FrmDisambiguator(string filePath)
	{
		using (var reader = new StreamReader(filePath))
		{
			while (!reader.EndOfStream)
			{
				var line = reader.ReadLine();
				if (string.IsNullOrWhiteSpace(line))
				{
					continue;
				}
				else if (line.Trim().ToLower().StartsWith("version "))
				{
					return Disambiguator.DisambiguatorResult.Ok;
				}
				else
				{
					return Disambiguator.DisambiguatorResult.Failed;
				}
			}
		}
		return Disambiguator.DisambiguatorResult.Failed;
	}
}
