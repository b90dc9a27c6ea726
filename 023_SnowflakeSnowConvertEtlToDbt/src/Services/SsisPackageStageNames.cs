using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.Snow.Assessment;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

/// <summary>
/// Package stage names under one input root, as <see cref="ISsisPackageStageNames"/> describes them:
/// the sanitized lower-case file name, prefixed with the first subfolder below the project folder.
/// Written from its callers (no file of the first commit held it).
/// </summary>
[Export(typeof(ISsisPackageStageNames))]
public sealed class SsisPackageStageNames : ISsisPackageStageNames
{
    private readonly IFileSystemService fileSystemService;
    private readonly string root;

    public SsisPackageStageNames(IFileSystemService fileSystemService, string root)
    {
        this.fileSystemService = fileSystemService;
        this.root = root;
    }

    // The runner's names, under the ETL input folder it converts.
    [ImportingConstructor]
    public SsisPackageStageNames(IFileSystemService fileSystemService, IMigrationDataService migrationDataService)
        : this(fileSystemService, migrationDataService.EtlInputPath)
    {
    }

    public string ScopedNameOf(string packagePath)
    {
        var relative = string.IsNullOrEmpty(root) || !Path.IsPathRooted(packagePath)
            ? packagePath : fileSystemService.GetRelativePath(root, packagePath);
        var folders = relative.Replace('\\', '/').Split('/', System.StringSplitOptions.RemoveEmptyEntries).SkipLast(1).ToList();
        var name = Sanitize(Path.GetFileNameWithoutExtension(packagePath));
        // "Project/Param/Package.dtsx": the first subfolder below the project folder scopes the name.
        return folders.Count >= 2 ? Sanitize(folders[1]) + "_" + name : name;
    }

    public string NameOf(string packagePath) => ScopedNameOf(packagePath);

    private static string Sanitize(string name) => Regex.Replace(name.ToLowerInvariant(), "[^a-z0-9_]", "_");
}
