/*
 * Runs the whole scope validation over one input tree in a fixed sequence: extraction, a per-file
 * pass, a per-directory pass, deriving pass/fail flags, then building report rows and writing the
 * CSV. Results go into the caller's ScopeValidationInfo and the rows into the caller's variable,
 * and progress is stepped between stages. The validator instances are static and shared by every
 * call; the system-object one keeps whichever list was loaded last. File failures are stored as
 * paths relative to the input root, which FilesOutOfScopeInfo later rejoins.
 */
using Miberia.Common.Utils.Progress;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;
using Miberia.Snow.HvToSnow;
using Miberia.Snow.ScopeValidator.FileFormatUtils;
using Miberia.Snow.ScopeValidator.FilesOutScopeReport;
using Miberia.Snow.ScopeValidator.Results;
using Miberia.Snow.ScopeValidator.Validators;
using Miberia.Snow.ScopeValidator.Validators.FileValidators;
using Miberia.Snow.T12ToSnow;
using System.Text;

namespace Miberia.Snow.ScopeValidator.ValidatorsHandlers;

public static class FileValidatorsHandler
{
    /// <summary>
    /// Keys are compared case-sensitively, so any other language, including "teradata", falls back
    /// to a plain FileDefinition.
    /// </summary>
    private static readonly Dictionary<string, FileDefinition> FileDefinitionsByLanguage = new()
    {
        { "Teradata", new TeradataFileDefinition() },
        { "Hive", new HiveFileDefinition() },
    };
    private static readonly EncodingValidator EncodingValidator = new();
    private static readonly ExtensionValidator ExtensionValidator = new();
    private static readonly ExtractionValidator ExtractionValidator = new();
    private static readonly SystemObjectValidator SystemObjectValidator = new();
    private static readonly FileFormatValidator FileFormatValidator = new();
    private static readonly AmbiguousCommentValidator AmbiguousCommentValidator = new();

    public static void GenerateValidations(ScopeValidatorConfiguration scopeValidatorConfiguration, ref ScopeValidationInfo scopeValidationInfo, ref IEnumerable<UnassessedScopeFileRow> filesOutOfScopeRows, ref SingleProgressDescriptor scopeValidationProgressDescriptor)
    {
        var inputPath = scopeValidatorConfiguration.InputPath;
        var reportsPath = scopeValidatorConfiguration.ReportsPath;
        var encodingCodePage = scopeValidatorConfiguration.Encoding;
        var language = scopeValidatorConfiguration.SourceLanguage;

        // Must come before both the file pass and the directory pass, which query the loaded list.
        SystemObjectValidator.LoadInvalidSystemObjects(language);

        ValidateExtraction(inputPath, language, ref scopeValidationInfo);

        scopeValidationProgressDescriptor.UpdateState(0.1f);
        GenerateValidationsForFiles(inputPath, language, encodingCodePage, ref scopeValidationInfo);

        scopeValidationProgressDescriptor.UpdateState(0.5f);
        GenerateValidationsForDirectories(inputPath, ref scopeValidationInfo);

        scopeValidationProgressDescriptor.UpdateState(0.7f);
        SetPassedStatus(ref scopeValidationInfo);

        // Rows are built only after the flags are set; the same rows are written to the CSV in the
        // reports path and returned to the caller.
        filesOutOfScopeRows = FilesOutOfScopeInfo.GetRows(ref scopeValidationInfo, inputPath);
        ScopeValidationReportCsvGenerator.GenerateScopeValidationReport(reportsPath, filesOutOfScopeRows);
        scopeValidationProgressDescriptor.UpdateState(0.9f);
    }

    private static void GenerateValidationsForDirectories(string inputPath, ref ScopeValidationInfo scopeValidationInfo)
    {
        var directories = GetDirectories(inputPath);
        foreach (var directory in directories)
        {
            ValidateSystemObjectDirectory(directory, inputPath, ref scopeValidationInfo);
        }
    }

    private static void GenerateValidationsForFiles(string inputPath, string language, string encodingCodePage, ref ScopeValidationInfo scopeValidationInfo)
    {
        var files = ScopeValidatorUtils.GetFiles(inputPath);
        // Counts all non-excluded files, including those that later fail the extension check.
        // GetFiles is lazy, so this count and the loop each walk the tree.
        scopeValidationInfo.TotalValidatedFiles = files.Count();
        var fileDefinition = GetFileDefinition(language);

        var fileFormatCalculator = new FileFormatCalculator();

        // Converted once, so every file is read with the same Encoding object.
        var encoding = GetEncoding(encodingCodePage);

        foreach (var file in files)
        {
            var relativePath = Path.GetRelativePath(inputPath, file);

            ValidateExtension(file, relativePath, fileDefinition, ref scopeValidationInfo, out var isValidFileExtension);
            // The extension check gates the rest: a file with an unsupported type gets no
            // encoding, format, system-object or comment check, though the directory pass may
            // still flag it.
            if (isValidFileExtension)
            {
                ValidateEncoding(file, relativePath, encodingCodePage, ref scopeValidationInfo);

                fileFormatCalculator.UpdateFileFormatValues(file, encoding);

                ValidateSystemObjectFile(file, relativePath, ref scopeValidationInfo);

                // Comments are read with the configured encoding even when the encoding check just
                // failed for this file.
                ValidateAmbiguousComment(file, relativePath, encoding, ref scopeValidationInfo);
            }
        }

        // Format is judged once for the whole scope, after every accepted file has fed the
        // calculator.
        ValidateFileFormat(ref fileFormatCalculator, ref scopeValidationInfo);
    }

    private static Encoding? GetEncoding(string encodingCodePage)
    {
        // The string "65000" is special-cased to Encoding.UTF8. Any other value is parsed as an
        // integer code page, and int.Parse throws on non-numeric text.
        if (encodingCodePage.Equals("65000"))
            return Encoding.UTF8;

        return Encoding.GetEncoding(int.Parse(encodingCodePage));
    }

    private static void ValidateFileFormat(ref FileFormatCalculator fileFormatCalculator, ref ScopeValidationInfo scopeValidationInfo)
    {
        var isInvalid = FileFormatValidator.HasInvalidFileFormatting(fileFormatCalculator);
        if (!isInvalid)
            return;

        // Only ever cleared, never set back to true.
        scopeValidationInfo.FileFormatValidationInfo.Passed = false;
    }

    private static void ValidateEncoding(string filePath, string relativePath, string currentEncoding, ref ScopeValidationInfo scopeValidationInfo)
    {
        var isValid = EncodingValidator.IsValidEncoding(filePath, currentEncoding);
        if (isValid)
            return;
        // Sets ignore repeats, so the same path is stored once.
        scopeValidationInfo.EncodingValidationInfo.InvalidFiles.Add(relativePath);
    }

    private static void ValidateAmbiguousComment(string file, string relativePath, Encoding encoding, ref ScopeValidationInfo scopeValidationInfo)
    {
        var hasAmbiguousComment = AmbiguousCommentValidator.HasAmbiguousComment(file, encoding);
        if(!hasAmbiguousComment)
            return;
        scopeValidationInfo.AmbiguousCommentValidationInfo.InvalidFiles.Add(relativePath);
    }

    private static IFileDefinition GetFileDefinition(string language)
    {
        if (!FileDefinitionsByLanguage.TryGetValue(language, out var fileDefinition))
            return new FileDefinition();
        return fileDefinition;
    }

    private static void ValidateExtension(string filePath, string relativePath, IFileDefinition fileDefinition, ref ScopeValidationInfo scopeValidationInfo, out bool isValidFileExtension)
    {
        isValidFileExtension = ExtensionValidator.IsValidFileExtension(filePath, fileDefinition);
        if (!isValidFileExtension)
        {
            scopeValidationInfo.ExtensionValidationInfo.InvalidFiles.Add(relativePath);
        }
    }

    private static void ValidateExtraction(string inputPath, string language, ref ScopeValidationInfo scopeValidationInfo)
    {
        scopeValidationInfo.ExtractionValidationInfo.Passed = ExtractionValidator.IsExtracted(inputPath, language);
    }

    private static void ValidateSystemObjectDirectory(string directoryPath, string inputPath, ref ScopeValidationInfo scopeValidationInfo)
    {
        // Only the last path segment is tested, e.g. "in/x/SYS" tests "SYS", against the SCHEMA,
        // DATABASE and ANY lists.
        var isInvalidDirectory = SystemObjectValidator.IsInvalidSystemObjectDirectory(Path.GetFileName(directoryPath));
        if (!isInvalidDirectory)
            return;

        // A match flags every non-excluded file beneath the directory, at any depth. UnionWith
        // keeps a path once when nested directories match or the file pass already added it.
        var filesPaths = ScopeValidatorUtils.GetFiles(directoryPath);
        var relativeFilesPaths = filesPaths.Select(filePath => Path.GetRelativePath(inputPath, filePath));
        scopeValidationInfo.SystemObjectValidationInfo.InvalidFiles.UnionWith(relativeFilesPaths);
    }

    private static void ValidateSystemObjectFile(string file, string relativePath, ref ScopeValidationInfo scopeValidationInfo)
    {
        // The name without its extension is tested against ANY only, so "dual.sql" tests "dual".
        var objectName = Path.GetFileNameWithoutExtension(file);
        var isInvalidFile = SystemObjectValidator.IsInvalidSystemObjectFile(objectName);
        if (!isInvalidFile)
            return;
        scopeValidationInfo.SystemObjectValidationInfo.InvalidFiles.Add(relativePath);
    }

    /// <summary>
    /// Must run after both passes, since the directory pass adds system-object entries. The format
    /// and extraction flags are set directly earlier and are not touched here.
    /// </summary>
    private static void SetPassedStatus(ref ScopeValidationInfo scopeValidationInfo)
    {
        scopeValidationInfo.ExtensionValidationInfo.SetPassedStatus();
        scopeValidationInfo.EncodingValidationInfo.SetPassedStatus();
        scopeValidationInfo.SystemObjectValidationInfo.SetPassedStatus();
        scopeValidationInfo.AmbiguousCommentValidationInfo.SetPassedStatus();
    }

    /// <summary>
    /// Yields every subdirectory below the root, not the root itself, in sorted order.
    /// </summary>
    private static IEnumerable<string> GetDirectories(string inputPath)
    {
        var filePaths = Directory.EnumerateDirectories(inputPath, "*", SearchOption.AllDirectories);
        return filePaths.OrderBy(dirPath => dirPath);
    }
}
