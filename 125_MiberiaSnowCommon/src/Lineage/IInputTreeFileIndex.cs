/*
 * Maps a file's base name to its relative path.
 */
namespace Miberia.Snow.Common.Lineage;

public interface IInputTreeFileIndex
{
    string GetRelativePath(string basename);
}
