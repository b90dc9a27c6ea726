/*
 * Records which helper files a conversion used and copies only those into the output. Callers add
 * helpers to the concurrent UsedHelpers set while converting, then call Serialize or SerializeTo;
 * each used helper is read from a folder beside the executing assembly, in a subfolder named after
 * its DatabaseMgmtSystem, gets its version-comment placeholder replaced by the tag comment, passes
 * through PrepareContentForSerialization, and is written to the target directory.
 */
using ConcurrentCollections;
using System.ComponentModel.Composition;
using System.Reflection;
using System.IO.Abstractions;

namespace Miberia.Snow.Common;

public abstract class HelperFilesManager<T> : IUsedHelpersInventory
    where T : FileHelper
{
    protected readonly IObjectTaggingProvider objectTaggingProvider;
    public abstract string HelpersFolderName { get; }
    public abstract IList<T> Helpers { get; }
    /// <summary>
    /// Concurrent set, so helpers can be recorded from parallel work.
    /// </summary>
    public ConcurrentHashSet<FileHelper> UsedHelpers { get; } = [];

    [ImportingConstructor]
    protected HelperFilesManager(IObjectTaggingProvider objectTaggingProvider)
    {
        this.objectTaggingProvider = objectTaggingProvider;
    }

    public IEnumerable<string> UsedHelperFileNames =>
        UsedHelpers
            .Select(h => h.FileName)
            .Where(n => n != null);

    /// <summary>
    /// Unlike UsedHelperFileNames, this list keeps null file names.
    /// </summary>
    public IList<string> GetUsedHelperNames()
    {
        var names = new List<string>();
        
        foreach (var helper in UsedHelpers)
        {
            names.Add(helper.FileName);
        }
        
        return names;
    }

    public void Serialize(IFileSystem fileSystem, string outputPath)
    {
        // With nothing used, no helpers folder is created in the output.
        if (UsedHelpers.Count == 0)
        {
            return;
        }

        string targetHelpersPath = fileSystem.Path.Combine(outputPath, HelpersFolderName);
        SerializeTo(fileSystem, targetHelpersPath);
    }

    public void SerializeTo(IFileSystem fileSystem, string targetDirectory)
    {
        if (UsedHelpers.Count == 0)
        {
            return;
        }

        var assemblyFolder = fileSystem.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        var helpersFolder = fileSystem.Path.Combine(assemblyFolder, HelpersFolderName);
        fileSystem.Directory.CreateDirectory(targetDirectory);

        foreach (var helper in UsedHelpers)
        {
            if (helper.FileName == null)
            {
                continue;
            }

            string udfTag = objectTaggingProvider.GetObjectUdfTagComment();
            // Source is <assembly folder>/<HelpersFolderName>/<DatabaseMgmtSystem>/<FileName>; the
            // target path uses only FileName, so an existing file of that name is overwritten.
            var dbSystemFolder = fileSystem.Path.Combine(helpersFolder, helper.DatabaseMgmtSystem.ToString());
            var fullHelperFilePath = fileSystem.Path.Combine(dbSystemFolder, helper.FileName);
            var targetSqlFilePath = fileSystem.Path.Combine(targetDirectory, helper.FileName);

            var content = fileSystem.File.ReadAllText(fullHelperFilePath);
            content = content.Replace("<SnowConvertVersionComment>", udfTag);
            content = PrepareContentForSerialization(content);
            fileSystem.File.WriteAllText(targetSqlFilePath, content);
        }
    }

    /// <summary>
    /// Hook for subclasses to rewrite file text after the tag is inserted; the base returns it
    /// unchanged.
    /// </summary>
    protected virtual string PrepareContentForSerialization(string content)
    {
        return content;
    }

}
