/*
 * Abstracts the application data folder, joining of paths, and creation of directories.
 */
namespace Miberia.Common.Controller.Interfaces;

public interface IFilePathProvider
{
    string GetApplicationDataFolder();
    string CombinePath(params string[] paths);
    void CreateDirectory(string path);
}
