/*
 * Passes any language outside its fixed set; for Teradata, Oracle or RedShift it passes only if a
 * file named .sc_extracted exists somewhere under the input path.
 */
using Miberia.Snow.Common;

namespace Miberia.Snow.ScopeValidator.Validators;

public class ExtractionValidator : IValidator
{
    private static readonly HashSet<string> LanguagesWithCodeExtractor = ["Teradata", "Oracle", "RedShift"];
    private const string FileName = ".sc_extracted";

    public bool IsExtracted(string inputPath, string language)
    {
        if(!LanguagesWithCodeExtractor.Contains(language))
            return true;
        return Directory.GetFiles(inputPath, FileName, SearchOption.AllDirectories).Length != 0;
    }
}
