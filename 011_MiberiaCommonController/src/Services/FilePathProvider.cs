/*
 * Routes path joining and directory creation through the injected IFileSystem, so whatever file
 * system is supplied receives them. The application data folder comes from a static platform
 * helper that does not go through it.
 */
using Miberia.Common.Controller.Interfaces;
using Miberia.Common.Controller.Utilities;
using Miberia.Product.Licensing.Manager.Utils;
using System.IO.Abstractions;

namespace Miberia.Common.Controller.Services;

public class FilePathProvider : IFilePathProvider
{
    private readonly IFileSystem fileSystem;

    public FilePathProvider(IFileSystem fileSystem)
    {
        this.fileSystem = fileSystem;
    }

    public string GetApplicationDataFolder()
    {
        return OperativeSystemPlatformUtil.GetApplicationDataFolder();
    }

    public string CombinePath(params string[] paths)
    {
        return fileSystem.Path.Combine(paths);
    }

    public void CreateDirectory(string path)
    {
        fileSystem.Directory.CreateDirectory(path);
    }
}
