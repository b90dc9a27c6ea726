/*
 * Turns the status codes of a file system validator into one pass/fail answer with a readable
 * error. ValidatePaths asks the validator about the input path, the output path and the two paths
 * together. It maps the results through two translators, one for input statuses and one for output
 * statuses, and wraps the first failure message in an InvalidParametersError.
 */
namespace Miberia.Common.Controller.Utilities
{
    using ErrorHandling;
    using Interfaces;
    using Contracts.Controller;

    public class ComposedFileSystemValidator : IComposedFileSystemValidator
    {
        /// <summary>
        /// Supplies the raw statuses; this class only interprets them.
        /// </summary>
        private readonly IFileSystemValidator fileSystemValidator;

        public ComposedFileSystemValidator(IFileSystemValidator fileSystemValidator)
        {
            this.fileSystemValidator = fileSystemValidator;
        }

        /// <summary>
        /// Returns true with a null error when all three checks pass. All three validator calls run
        /// before any result is examined, even if the input has already failed.
        /// </summary>
        public bool ValidatePaths(string input, string output, out IError? error)
        {
            error = null;
            var status = true;

            var validateInputPath = fileSystemValidator.ValidateInputPath(input);
            var validateOutputPath = fileSystemValidator.ValidateOutputPath(input, output);
            var validateInputOutputPaths = fileSystemValidator.ValidatePathsOnSubmit(input, output);

            // The || chain stops at the first failing translator, so only one message is reported,
            // checked in the order input, output, then combined. For example, input OK and output
            // PATH_TOO_LONG yields "The provided output path is too long." and the combined result
            // is ignored. The combined check reuses the output translator and its wording.
            if (!CreateAndReportInputErrorMessage(validateInputPath, out var errorMessage)
                || !CreateAndReportOutputErrorMessage(validateOutputPath, out errorMessage)
                || !CreateAndReportOutputErrorMessage(validateInputOutputPaths, out errorMessage))
            {
                error = new InvalidParametersError(errorMessage);
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Only OK passes. A status without a case here, such as NO_WRITE_PERMISSION, still fails
        /// but leaves the message empty.
        /// </summary>
        private bool CreateAndReportInputErrorMessage(FileSystemValidationStatus inputPathValidationStatus,
            out string errorMessage)
        {
            errorMessage = string.Empty;
            switch (inputPathValidationStatus)
            {
                case FileSystemValidationStatus.OK:
                    return true;
                case FileSystemValidationStatus.HAS_INVALID_CHARACTERS:
                    errorMessage = "The provided input has invalid characters.";
                    break;
                case FileSystemValidationStatus.INCORRECT_SYNTAX:
                    errorMessage = "The provided input path has incorrect syntax.";
                    break;
                case FileSystemValidationStatus.PATH_TOO_LONG:
                    errorMessage = "The provided input path is too long.";
                    break;
                case FileSystemValidationStatus.NO_READ_PERMISSION:
                    errorMessage = "The process does not have reading permissions in the input path.";
                    break;
                case FileSystemValidationStatus.DOES_NOT_EXIST:
                    errorMessage = "The provided input path does not exists.";
                    break;
                case FileSystemValidationStatus.EMPTY_DIRECTORY:
                    errorMessage = "The provided input path is an empty directory.";
                    break;
                case FileSystemValidationStatus.NETWORK_PATH:
                    errorMessage = "The provided input path is a network path.";
                    break;
                case FileSystemValidationStatus.INVALID_EXTENSION:
                    errorMessage = "The input directory does not have a valid file type.";
                    break;
            }

            return false;
        }

        /// <summary>
        /// Unlike the input side, DOES_NOT_EXIST counts as success here. A status without a case
        /// here, such as EMPTY_DIRECTORY, fails with the message left null.
        /// </summary>
        private bool CreateAndReportOutputErrorMessage(FileSystemValidationStatus outputPathValidationStatus,
            out string? errorMessage)
        {
            errorMessage = null;
            switch (outputPathValidationStatus)
            {
                case FileSystemValidationStatus.OK:
                case FileSystemValidationStatus.DOES_NOT_EXIST:
                    return true;
                case FileSystemValidationStatus.HAS_INVALID_CHARACTERS:
                    errorMessage = "The provided output has invalid characters.";
                    break;
                case FileSystemValidationStatus.INCORRECT_SYNTAX:
                    errorMessage = "The provided output path has incorrect syntax.";
                    break;
                case FileSystemValidationStatus.PATH_TOO_LONG:
                    errorMessage = "The provided output path is too long.";
                    break;
                case FileSystemValidationStatus.NO_READ_PERMISSION:
                    errorMessage = "The process does not have reading permissions in the output directory.";
                    break;
                case FileSystemValidationStatus.NO_WRITE_PERMISSION:
                    errorMessage = "The process does not have writing permissions in the output directory.";
                    break;
                case FileSystemValidationStatus.NETWORK_PATH:
                    errorMessage = "The provided output path is a network path.";
                    break;
                case FileSystemValidationStatus.PATH_IS_NOT_DIRECTORY:
                    errorMessage = "The output must be a folder.";
                    break;
            }

            return false;
        }
    }
}
