/*
 * Checks input and output directories and returns a FileSystemValidationStatus; the output checks
 * take the input path as well.
 */
namespace Miberia.Common.Contracts.Controller
{
    public interface IFileSystemValidator
    {
        FileSystemValidationStatus ValidateInputPath(string inputPath);
        FileSystemValidationStatus ValidateOutputPath(string inputPath, string outputPath);
        FileSystemValidationStatus ValidatePathsOnSubmit(string inputPath, string outputPath);
    }
}
