/*
 * Lazily yields a SnowFileInfo for each source file at the configured input path that matches a
 * language of the current file definition. The input path may be a single file or a directory. For
 * each language, the path itself is first tried as a file, and if it is a directory, the files
 * matching that language's search pattern are scanned with the caller's SearchOption. Every
 * candidate passes through TryGetFileInfo, which filters by extension and counts non-blank lines,
 * so files are read only while the caller iterates.
 */
namespace Miberia.Snow.Assessment;

/// <summary>
/// File enumerator.
/// </summary>
[Export(typeof(IFileEnumerator))]
public class FileEnumerator : IFileEnumerator
{
    private readonly string inputPath;
    private readonly IFileDefinition fileDefinition;
    /// <summary>
    /// Set only by the importing constructor; when it is set, its current FileDefinition takes
    /// precedence over the one passed to the chained constructor.
    /// </summary>
    private readonly IAssessmentConfigurationProvider configurationProvider;

    /// <summary>
    /// Initializes a new instance of the <see cref="FileEnumerator"/> class.
    /// </summary>
    [ImportingConstructor]
    public FileEnumerator(
        IAssessmentConfigurationProvider configurationProvider,
        IMigrationDataService migrationDataService)
        :this(configurationProvider?.Configuration?.FileDefinition, migrationDataService.InputPath)
    {
        ArgumentNullException.ThrowIfNull(configurationProvider);
        this.configurationProvider = configurationProvider;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FileEnumerator"/> class.
    /// </summary>
    public FileEnumerator(IFileDefinition fileDefinition, string inputPath)
    {
        ArgumentNullException.ThrowIfNull(fileDefinition);
        this.fileDefinition = fileDefinition;
        this.inputPath = inputPath;
    }

    /// <summary>
    /// Re-read on each access, so a later change to the configured definition is followed; the
    /// constructor's definition is only the fallback.
    /// </summary>
    private IFileDefinition FileDefinition => configurationProvider?.Configuration?.FileDefinition ?? fileDefinition;

    /// <summary>
    /// Enumerates files returning the file info.
    /// </summary>
    public IEnumerable<SnowFileInfo> EnumerateFiles(SearchOption searchOption)
    {
        // A directory path fails the File.Exists check in TryGetFileInfo, and a file path ends the
        // directory scan at once, so each language yields either the single file or the
        // directory's matches.
        foreach (var fileLanguage in FileDefinition.FileLanguages)
        {
            if (TryGetFileInfo(fileLanguage, out var snowFileInfo))
            {
                yield return snowFileInfo;
            }
            foreach (var item in EnumerateFiles(fileLanguage, searchOption))
            {
                yield return item;
            }
        }
    }

    private IEnumerable<SnowFileInfo> EnumerateFiles(IFileLanguage fileLanguage, SearchOption searchOption)
    {
        // A missing path, or a path naming a file, ends the scan without an error.
        if (!Directory.Exists(inputPath))
        {
            yield break;
        }
        var directoryInfo = new DirectoryInfo(inputPath);

        foreach (var fileInfo in directoryInfo.EnumerateFiles(fileLanguage.SearchPattern, searchOption))
        {
            if (TryGetFileInfo(fileLanguage, out var snowFileInfo, fileInfo))
            {
                yield return snowFileInfo;
            }
        }
    }
    private bool TryGetFileInfo(IFileLanguage fileLanguage, out SnowFileInfo snowFileInfo, FileInfo fileInfo = null)
    {
        // A null fileInfo means the input path itself is being tested, so it must exist as a file.
        if (fileInfo == null && !File.Exists(inputPath))
        {
            snowFileInfo = default;
            return false;
        }
        fileInfo ??= new FileInfo(inputPath);
        // A known extension must equal the language's Kind, and an unknown one (None) is accepted
        // only if it is in the language's own Extensions; for example, with ".sql" mapped to Sql,
        // a .sql file is accepted only by a language whose Kind is Sql.
        var fileExtension = FileDefinition.GetFileExtension(fileInfo.FullName);
        if (fileExtension is not FileExtensions.None)
        {
            if (fileExtension != fileLanguage.Kind)
            {
                snowFileInfo = default;
                return false;
            }
        }
        else if (!fileLanguage.Extensions.Contains(fileInfo.Extension))
        {
            snowFileInfo = default;
            return false;
        }

        // Reads the whole file and counts non-blank lines, so the lines "a", "", "  ", "b" give 2.
        var linesOfCode = File.ReadLines(fileInfo.FullName).Sum(line => string.IsNullOrWhiteSpace(line) ? 0 : 1);

        snowFileInfo = new SnowFileInfo(
            fileLanguage.Kind,
            fileInfo.Length,
            fileInfo.Name,
            fileInfo.FullName,
            linesOfCode);
        return true;
    }
}
