/*
 * Builds a code description of an input folder and checks that the input path is a usable folder.
 * GetCodeDescriptor lists every file under the folder and logs listing errors as critical. It then
 * fills a shared bag of file descriptors and a shared extension set in parallel, and wraps all
 * files in one project with an empty name and path. ValidateParameters accepts a path that is
 * already a folder, or one that TryCreateFolder shows can be created and then removed again.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.FileSystemUtils;
using Miberia.Common.Utils.LoggerUtils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;

namespace Snowflake.Assessment.Compatibility;

[ExcludeFromCodeCoverage]
public class BaseCodeProcessorProduct : ICodeProcessorProduct
{
    private readonly string name;

    public string Name => name;

    public ILogger Logger { get; set; }

    public bool RequiresLicense { get { return true; } }

    public BaseCodeProcessorProduct(string name)
    {
        this.name = name;
    }

    public CodeDescriptor GetCodeDescriptor(string inputFolder)
    {
        var fileEnumerator = FileSystem.CreateInstance();
        // Listing errors go to the logger instead of stopping the scan, so the result may hold
        // only part of the files.
        var files = new ConcurrentBag<string>(
            fileEnumerator.EnumerateFiles(inputFolder, (details, exception) =>
            {
                Logger?.LogCritical(exception, details);
            })
        );
        var fileDescriptors = new ConcurrentBag<FileDescriptor>();
        var foundExtensions = new ConcurrentDictionary<string, byte>();

        CollectInformationFromFile(files, fileDescriptors, foundExtensions);

        var projects = new List<ProjectDescriptor>() {
            new ProjectDescriptor(string.Empty, string.Empty, fileDescriptors),
        };
        var rootPath = string.Empty;
        var isInputProject = true;
        // Extensions are merged ignoring case here, so ".SQL" and ".sql", kept apart in the
        // concurrent dictionary, become one entry.
        var extensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var foundExtension in foundExtensions)
        {
            extensions.Add(foundExtension.Key);
        }

        return new CodeDescriptor(rootPath, isInputProject, extensions, projects);
    }

    public bool ValidateParameters(ProductExecutionParameters productExecutionParameters, ref string errorMessage)
    {
        var path = productExecutionParameters.InputPath;
        var isValidFolder = PathIsFolder(path) || TryCreateFolder(path);
        if (!isValidFolder)
        {
            errorMessage = "The selected input path does not belongs to a folder.";
        }
        return isValidFolder;
    }

    public bool TryCreateFolder(string path)
    {
        try
        {
            var createdFolders = new List<string>();
            // Walks up from the path and records each missing folder, deepest first; for a/b/c
            // where only a exists, the list is [a/b/c, a/b].
            for (var dir = new DirectoryInfo(path); dir != null && !dir.Exists; dir = dir.Parent)
            {
                createdFolders.Add(dir.FullName);
            }
            Directory.CreateDirectory(path);
            var exists = Directory.Exists(path);
            // Index 0 is the path itself, already deleted, so the loop starts at 1 and removes
            // ancestors deepest first, each one empty by then.
            Directory.Delete(path);
            for (var i = 1; i < createdFolders.Count; i++)
            {
                Directory.Delete(createdFolders[i]);
            }
            return exists;
        }
        catch
        {
            return false;
        }
    }

    public bool PathIsFolder(string path)
    {
        try
        {
            // A missing or unreadable path throws here, which the catch turns into false.
            var fileAttributes = File.GetAttributes(path);
            return fileAttributes.HasFlag(FileAttributes.Directory);
        }
        catch
        {
            return false;
        }
    }

    private void CollectInformationFromFile(
        IEnumerable<string> files,
        ConcurrentBag<FileDescriptor> fileDescriptors,
        ConcurrentDictionary<string, byte> foundExtensions
    )
    {
        Parallel.ForEach(files, file =>
        {
            try
            {
                // If the descriptor step throws, the extension stays recorded while the file gets
                // no descriptor.
                AddFoundExtension(foundExtensions, file);
                AddFileDescriptor(fileDescriptors, file);
            }
            catch
            {
                Logger?.LogWarning($"File path exceeds 260 characters, this file won't be analyzed: {file}");
            }
        });
    }

    private void AddFoundExtension(
        ConcurrentDictionary<string, byte> foundExtensions, string file
    )
    {
        var extension = Path.GetExtension(file);
        // The dictionary works as a concurrent set, and its byte value is ignored; files without
        // an extension add the empty string.
        foundExtensions.TryAdd(extension, 0);
    }

    private void AddFileDescriptor(
        ConcurrentBag<FileDescriptor> fileDescriptors, string file
    )
    {
        var bytes = new FileInfo(file).Length;
        var fileName = Path.GetFileName(file);
        fileDescriptors.Add(
            new FileDescriptor(fileName, file, 0, bytes)
        );
    }

    public bool IsAssessmentAutomaticallyUploaded { get; set; }
}
