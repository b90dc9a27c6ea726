/*
 * Works out which dbt package names a mapping folder project must list. It reads the packages
 * registered with the tracker at call time, so packages registered later are not seen. The
 * folder's own packages are included only when one of them carries a macro in the "shared_models"
 * subfolder. Packages whose file name matches a shortcut's source folder are added next. A
 * breadth-first walk then adds every transitive dependency. All name matching ignores case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Dbt;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Services;

[Export("InfPcToDbtAndSnowflakeScripting",
    typeof(IPackageReferenceAnalyzer))]
public class InfPcPackageReferenceAnalyzer : IPackageReferenceAnalyzer
{
    private readonly IDbtPackageTracker packageTracker;
    private readonly IFileSystemService fileSystemService;

    [ImportingConstructor]
    public InfPcPackageReferenceAnalyzer(IDbtPackageTracker packageTracker, IFileSystemService fileSystemService)
    {
        this.packageTracker = packageTracker;
        this.fileSystemService = fileSystemService;
    }

    /// <summary>
    /// Gets the packages that should be treated as referenced for a given mapping folder project.
    /// Includes all package names registered for that folder and all transitive dependency packages.
    /// </summary>
    /// <param name="folder">InfPc folder being processed as a mapping project.</param>
    /// <returns>Set of dbt package names that must be included in packages.yml.</returns>
    public ISet<string> GetPackageReferences(InfPcFolder folder)
    {
        var packageNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        var allPackages = packageTracker.GetRegisteredPackages().ToList();

        var folderName = folder.Name.GetName().GetFormattedFullNameForDdl();

        // A package belongs to this folder when the file-name part of its name equals the
        // formatted folder name, so a package named with a path prefix still matches.
        var selfPackages = allPackages
            .Where(package => string.Equals(fileSystemService.GetFileName(package.Name),
                folderName, StringComparison.OrdinalIgnoreCase))
            .ToList();

        // If none of the folder's own packages holds a shared_models macro, the folder adds none
        // of them, though shortcut targets are still added below.
        if (selfPackages.Any(package => package.Artifacts.OfType<DbtMacro>().Any(
            macro => string.Equals(macro.Subfolder, "shared_models", StringComparison.OrdinalIgnoreCase))))
        {
            packageNames.UnionWith(selfPackages.Select(package => package.Name));
        }

        foreach (var shortcut in folder.Shortcuts)
        {
            var sharedFolderName = shortcut.FolderName.GetName().GetFormattedFullNameForDdl();

            foreach (var package in allPackages)
            {
                if (string.Equals(fileSystemService.GetFileName(package.Name),
                    sharedFolderName, StringComparison.OrdinalIgnoreCase))
                {
                    packageNames.Add(package.Name);
                }
            }
        }

        // ToDictionary throws if two registered packages have names that differ only in case,
        // because the comparer treats them as duplicate keys.
        var packagesByName = allPackages.ToDictionary(
            package => package.Name,
            StringComparer.OrdinalIgnoreCase);

        var queue = new Queue<string>(packageNames);
        while (queue.Count > 0)
        {
            var currentPackageName = queue.Dequeue();
            // A dependency name with no registered package stays in the result but has nothing to
            // expand.
            if (!packagesByName.TryGetValue(currentPackageName, out var currentPackage))
            {
                continue;
            }

            foreach (var dependency in currentPackage.DependencyPackageNames)
            {
                // HashSet.Add returns false for a name already present, so each package is queued
                // at most once and cycles end: if A depends on B and B on A, B is queued once and
                // A is never re-queued.
                if (packageNames.Add(dependency))
                {
                    queue.Enqueue(dependency);
                }
            }
        }

        return packageNames;
    }
}
