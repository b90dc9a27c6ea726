/*
 * Sorts the ETL files that the classifier finds under a run's input folder into those that pass
 * its DTSX namespace check and those that fail it. It then copies the passing files into the
 * source ETL path, keeping their folder layout. ClassifyAndValidateEtl's valid list is suited as
 * the input to CopyValidEtlFilesAsync. Copy problems come back as Result failure codes, not as
 * exceptions.
 */
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

public sealed class EtlCodeAddService : IEtlCodeAddService
{
    private readonly IEtlFileClassifier _classifier;
    private readonly IFileSystemService _fileSystemService;

    public EtlCodeAddService(IEtlFileClassifier classifier, IFileSystemService fileSystemService)
    {
        _classifier = classifier;
        _fileSystemService = fileSystemService;
    }

    public EtlClassificationResult ClassifyAndValidateEtl(string runInputPath)
    {
        var validFiles = new List<string>();
        var invalidFiles = new List<EtlInvalidFile>();

        foreach (var filePath in _classifier.FindEtlFiles(runInputPath))
        {
            var validationResult = _classifier.ValidateDtsxNamespace(filePath);
            if (validationResult.Ok)
            {
                validFiles.Add(filePath);
            }
            else
            {
                // The relative path is for display: runInputPath "/in" and file "/in/pkg/a.dtsx"
                // give "pkg/a.dtsx".
                var relativePath = Path.GetRelativePath(runInputPath, filePath);
                // The reason falls back from the error message to the error code, and to "invalid"
                // when no error object is present.
                var reason = validationResult.Error?.Message ?? validationResult.Error?.Code ?? "invalid";
                invalidFiles.Add(new EtlInvalidFile(filePath, relativePath, reason));
            }
        }

        return new EtlClassificationResult(validFiles, invalidFiles);
    }

    public async Task<Result> CopyValidEtlFilesAsync(string runInputPath, IReadOnlyList<string> validEtlFiles, string sourceEtlPath, bool overwrite)
    {
        // With nothing to copy, this returns success without touching the file system service.
        if (validEtlFiles.Count == 0)
        {
            return Result.Success();
        }

        var copyResult = await _fileSystemService.CopyFilesPreservingStructureAsync(runInputPath, validEtlFiles, sourceEtlPath, overwrite);

        if (copyResult.Ok)
        {
            return Result.Success();
        }

        // One specific copy error code is mapped to its own failure code. Every other copy failure
        // is reported with the destination path and the best available error text.
        if (copyResult.Error?.Code == "FDS0002")
        {
            return Result.Failure("ADD0007");
        }

        return Result.Failure("ADD0012", ("DestinationPath", sourceEtlPath), ("Error", copyResult.Error?.Details ?? copyResult.Error?.Message ?? "Unknown error"));
    }
}
