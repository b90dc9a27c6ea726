namespace Miberia.Assessment.GenericScanner.Common
{
    /// <summary>
    /// Represents a file on the input folder with the necessary metadata to process it
    /// </summary>
    public class FileDescriptor
    {
        public readonly string FullPath; //Real path, we should use this to read the file
        public readonly string Extension;
        public readonly long Size;
        public readonly string DisplayPath; //This is the path we want to display
        public FileDescriptor(string fullFilePath, string extension, long size, string displayPath)
        {
            FullPath = fullFilePath;
            Size = size;
            DisplayPath = displayPath;
            // Lower-cased once here so callers can compare extensions without caring about case; a
            // null extension throws here, which the provider avoids by passing an empty string.
            Extension = (extension.ToLower());
        }
    }
}
