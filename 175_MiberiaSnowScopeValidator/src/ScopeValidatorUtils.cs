/*
 * Lists every file under a root, recursively, as full paths sorted with the default string
 * comparer.
 */
namespace Miberia.Snow.ScopeValidator;

public static class ScopeValidatorUtils
{
    private static readonly string[] FilesToExclude = [".sc_extracted", ".ds_store", ".snowct", ".wsp", ".sqlite3"];

    public static IEnumerable<string> GetFiles(string inputPath)
    {
        // Drops names ending in any listed suffix, ignoring case, so "A.DS_Store" is skipped.
        var filesPaths = Directory.EnumerateFiles(inputPath, "*", SearchOption.AllDirectories)
                                  .Where(name => !FilesToExclude.Any(fileToExclude => name.EndsWith(fileToExclude, StringComparison.OrdinalIgnoreCase)));
        return filesPaths.OrderBy(filePath => filePath);
    }
}
