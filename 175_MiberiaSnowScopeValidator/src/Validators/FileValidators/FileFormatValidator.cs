/*
 * Flags the whole scope when the calculator's average characters per line exceeds 80; exactly 80.0
 * still passes.
 */
using Miberia.Snow.Common;
using Miberia.Snow.ScopeValidator.FileFormatUtils;

namespace Miberia.Snow.ScopeValidator.Validators.FileValidators;

public class FileFormatValidator : IFileValidator
{
    private const double MaxCharacterPerLineAverage = 80.0;

    public bool HasInvalidFileFormatting(FileFormatCalculator fileFormatCalculator) => 
        fileFormatCalculator.GetFilesCharactersPerLineAverage() > MaxCharacterPerLineAverage;
}
