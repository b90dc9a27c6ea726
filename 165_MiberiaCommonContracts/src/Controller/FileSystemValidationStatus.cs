namespace Miberia.Common.Contracts.Controller
{
    /// <summary>
    /// This enumeration is the result of analyzing an input or output directory.
    /// </summary>
    public enum FileSystemValidationStatus
    {
        /// <summary>
        /// OK is 0, so a default or uninitialised status reads as success.
        /// </summary>
        OK,
        EMPTY_DIRECTORY,
        PATH_TOO_LONG,
        HAS_INVALID_CHARACTERS,
        NO_READ_PERMISSION,
        NO_WRITE_PERMISSION,
        INVALID_EXTENSION,
        DOES_NOT_EXIST,
        DIRECTORY_IS_NOT_EMPTY,
        INCORRECT_SYNTAX,
        NETWORK_PATH,
        /// <summary>
        /// Returned when input and output resolve to the same location, which is why the output
        /// check also takes the input path.
        /// </summary>
        EQUIVALENT_PATHS,
        PATH_IS_NOT_DIRECTORY,
    }
}
