using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using System.Xml;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public class RelevantEtlFileNameCollector
{
    /// <summary>
    /// DTD processing is ignored and there is no resolver, so sniffing an export never fetches
    /// external entities.
    /// </summary>
    private static readonly XmlReaderSettings readerSettings = new ()
    {
        DtdProcessing = DtdProcessing.Ignore,
        XmlResolver = null,
        IgnoreComments = true,
        IgnoreWhitespace = true
    };

    private static readonly EnumerationOptions enumerationOptions = new()
    {
        MatchCasing = MatchCasing.CaseInsensitive,
    };

    /// <summary>
    /// The header and each entry end with CRLF whatever the platform is.
    /// </summary>
    private const string PlainListOfRelativeFilesHeader = "##plain-list-of-relative-files\r\n";

    private readonly ILogger logger;
    private readonly IFileSystemService fsService;
    private readonly bool includeCp4dFlows;

    public RelevantEtlFileNameCollector(ILogger logger, IFileSystemService? fsService = null, bool includeCp4dFlows = true)
    {
        this.logger = logger;
        this.fsService = fsService ?? new FileSystemService();
        this.includeCp4dFlows = includeCp4dFlows;
    }

    /// <summary>
    /// CP4D .json flow support is a CP4D dialect behavior. Informatica PowerCenter repositories
    /// are .xml exports and never contain CP4D json flows, so the dialect decides at the boundary
    /// where orchestration/collection/plan selection are constructed.
    /// </summary>
    public static bool IncludesCp4dFlows(Miberia.Snow.Common.SourceLanguage sourceLanguage)
        => sourceLanguage is not Miberia.Snow.Common.SourceLanguage.InformaticaPc;

    public void CreateReplatformFileList(string pathForReplatform, string etlWorkspaceListFileName)
    {
        var relevantFileNames = CollectRelevantFileNamesFromDirectory(pathForReplatform);
        using var outputList = fsService.CreateFileWriter(etlWorkspaceListFileName);
        outputList.Write(PlainListOfRelativeFilesHeader);
        foreach (var fileName in relevantFileNames)
        {
            // Entries are written relative to pathForReplatform, and ReadListedCp4dFlows resolves
            // them against the list file's own folder. The list therefore needs to sit in that
            // root for paths to round-trip.
            outputList.Write(Path.GetRelativePath(pathForReplatform, fileName));
            outputList.Write("\r\n");
        }
    }

    /// <summary>
    /// Traverses the specified directory and collects the names of SSIS, Informatica, or DataStage files
    /// for processing in the ETL pipeline. Subdirectories are included in the search.
    /// </summary>
    /// <param name="rootDirectory">The full path to the directory to be traversed.</param>
    /// <returns>An enumerable of full file paths for relevant ETL files in the directory and its subdirectories.</returns>
    public IEnumerable<string> CollectRelevantFileNamesFromDirectory(string rootDirectory)
    {
        // Folders named bin and obj are pruned and reported. Each candidate file is then checked
        // by IsRelevantEtlFile, which may read its contents.
        return EtlFileReaderUtils.TraverseDirectoryForFiles(rootDirectory, fsService, allowedExtensions: ["*.dtsx", "*.xml", "*.dsx", "*.pjb", "*.json"],
            directoriesToExclude:["bin", "obj"], fileFilter: IsRelevantEtlFile, fileFilterError:null,
            directoryExcluded: dir => logger.LogWarning("ETL replatform: the following directory will be ignored: {directoryName}", dir));
    }

    public bool HasAnyEtlFile(string rootDirectory)
    {
        // Stops at the first .dtsx file, without any content sniffing.
        if (EtlFileReaderUtils.TraverseDirectoryForFiles(rootDirectory, fsService, allowedExtensions: ["*.dtsx"],
            directoriesToExclude: ["bin", "obj"]).Any())
        {
            return true;
        }

        // Without a .dtsx file, the full content-sniffing scan runs.
        return CollectRelevantFileNamesFromDirectory(rootDirectory).Any();
    }

    private bool IsRelevantEtlFile(string filePath) =>
        IsSsisFile(filePath) || IsDataStageFile(filePath) || CheckForInformaticaExportedFile(filePath);

    private bool CheckForInformaticaExportedFile(string entry)
    {
        // Files ending in ".publish.xml" are not treated as workflow sources.
        if (entry.EndsWith(".publish.xml", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        if (Path.GetExtension(entry).Equals(".xml", StringComparison.InvariantCultureIgnoreCase))
        {
            try
            {
                using var fileReader = fsService.CreateFileReader(entry);
                using var reader = XmlReader.Create(fileReader, readerSettings);

                // Only the root element is looked at. An XML declaration, if present, is skipped
                // first, and comments and whitespace are already ignored by the settings.
                if (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.XmlDeclaration) reader.Read();

                    // The element name is compared exactly, so a root in a different letter case
                    // is not recognized.
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "POWERMART")
                    {
                        return true;
                    }
                }

                logger.LogWarning("ETL replatform: XML file  will be ignored: {fileName}", entry);
            }
            catch (XmlException)
            {
                logger.LogWarning("ETL replatform: Skipping malformed  xml file: {fileName}", entry);
            }
        }
        return false;
    }

    private bool IsSsisFile(string entry)
        => fsService.GetFileNameExtension(entry).Equals(".dtsx", StringComparison.OrdinalIgnoreCase);


    /// <summary>
    /// Reads the CP4D flow (.json) entries from a file list.
    /// Returned values are fully resolved paths relative to the list's directory.
    /// </summary>
    public IEnumerable<string> ReadListedCp4dFlows(string etlWorkspaceListFileName)
    {
        var relativeBaseDirectory = Path.GetDirectoryName(etlWorkspaceListFileName) ?? string.Empty;
        using var sr = fsService.CreateFileReader(etlWorkspaceListFileName);
        var listedFiles = new List<string>();
        // Only .json lines are kept. The header line and every other entry are ignored.
        while (sr.ReadLine() is {} entry)
        {
            if (IsJsonFile(entry))
            {
                listedFiles.Add(Path.GetFullPath(Path.Combine(relativeBaseDirectory, entry)));
            }
        }

        return listedFiles;
    }

    private bool IsDataStageFile(string entry)
    {
        var extension = fsService.GetFileNameExtension(entry);
        return extension.Equals(".dsx", StringComparison.OrdinalIgnoreCase)
               || extension.Equals(".pjb", StringComparison.OrdinalIgnoreCase)
               || (includeCp4dFlows && IsJsonFile(entry) && IsCp4dFlowFile(entry));
    }

    private static bool IsJsonFile(string entry)
        => Path.GetExtension(entry).Equals(".json", StringComparison.OrdinalIgnoreCase);

    private bool IsCp4dFlowFile(string entry)
        => Cp4dFlowFileSniffing.IsCp4dFlowFile(fsService, entry,
            ex => logger.LogWarning(ex, "ETL replatform: Skipping unreadable json file: {fileName}", entry));
}
