/*
 * Pairs a root folder's real path, which is used for reading, with the path that is shown in its
 * place.
 */
namespace Miberia.Assessment.GenericScanner.Common
{
    public struct RootDirectoryDescriptor
    {
        public readonly string RealPath;
        public readonly string DisplayPath;
        public RootDirectoryDescriptor(string realPath, string displayPath)
        {
            RealPath = realPath;
            DisplayPath = displayPath;
        }
    }
}
