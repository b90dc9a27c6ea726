using Miberia.Snow.Assessment.AssessmentMode.ETLAndReporting;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.SSISInventory.ConnectionRepointing;
using Miberia.Snow.SSISInventory.Models;
using Miberia.Snow.SSISInventory.Parsers;
using Miberia.Snow.SSISInventory.Services;

namespace Miberia.Snow.SSISInventory
{
    /// <summary>
    /// Main handler for SSIS package inventory operations.
    /// Processes SSIS .dtproj, .dtsx, and .conmgr files to generate comprehensive inventory reports.
    /// </summary>
    public class SSISInventoryHandler : ISSISInventoryHandler, IEtlAndBiRepointingHandler
    {
        private readonly HashSet<string> skipDirectories = new HashSet<string>()
        {
            ".git", "bin", "obj", "ssis_extracted_sql_scripts"
        };
        private readonly HashSet<string> skipFiles = new HashSet<string>()
        {
            "input.wsp", "ssis_connection_mappings.csv"
        };
        
        // Parser instances
        private readonly PackageParser packageParser;
        private readonly ConnectionManagerParser connectionParser;
        private readonly ExecutionOrderAnalyzer executionOrderAnalyzer;
        private readonly ProjectParser projectParser;
        private readonly ProjectParameterParser projectParameterParser;
        
        // Path properties
        private readonly string baseDirectoryPath;
        private readonly Dictionary<string, SnowflakeConnectionInfo> targetConnections;

        // Collection properties
        /// <summary>
        /// Gets the list of SSIS projects analyzed by this handler
        /// </summary>
        public List<Project> Projects { get; private set; } = new List<Project>();

        /// <summary>
        /// Gets the list of SSIS packages analyzed by this handler
        /// </summary>
        public List<Package> Packages { get; private set; } = new List<Package>();

        /// <summary>
        /// Gets the list of connection managers analyzed by this handler
        /// </summary>
        public List<ConnectionManager> Connections { get; private set; } = new List<ConnectionManager>();

        /// <summary>
        /// Gets the list of status messages generated during processing
        /// </summary>
        public List<string> StatusMessages { get; private set; } = new List<string>();

        /// <summary>
        /// Gets the list of error messages generated during processing
        /// </summary>
        public List<string> ErrorMessages { get; private set; } = new List<string>();
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SSISInventoryHandler"/> class and loads the connection mappings
        /// </summary>
        public SSISInventoryHandler(string basePath, IEtlAndBiRepointingCalculator calculator, string connectionMappingsFilePath)
        {
            if (string.IsNullOrWhiteSpace(basePath))
                throw new ArgumentException("Base path cannot be null, empty, or whitespace.", nameof(basePath));

            if (!Directory.Exists(basePath))
                throw new ArgumentException($"Base path directory does not exist: {basePath}", nameof(basePath));

            this.etlReportCalculator = calculator ?? throw new ArgumentNullException(nameof(calculator));
            this.packageParser = new PackageParser();
            this.connectionParser = new ConnectionManagerParser();
            this.executionOrderAnalyzer = new ExecutionOrderAnalyzer();
            this.projectParser = new ProjectParser();
            this.projectParameterParser = new ProjectParameterParser();
            this.baseDirectoryPath = basePath;
            this.targetConnections = new Dictionary<string, SnowflakeConnectionInfo>();
            // Any error recorded while loading the mappings here is discarded when
            // GenerateInventory resets the message lists. The mappings themselves stay.
            LoadAndSetConnectionMappings(connectionMappingsFilePath);
        }

        /// <summary>
        /// Checks if a package uses any of the specified target connections
        /// </summary>
        /// <param name="package">SSIS package to check</param>
        /// <param name="targetConnections">Dictionary of target connections by ID</param>
        /// <returns>True if package uses any target connection, false otherwise</returns>
        private bool UsesTargetConnection(Package package, Dictionary<string, SnowflakeConnectionInfo> targetConnections)
        {
            // Check if any target connections were specified
            if (targetConnections.Count == 0)
                return true;

            // Get connection IDs as a list for easier processing
            var targetConnectionIds = targetConnections.Keys.ToList();

            // Check package's connection managers
            if (package.Connections.Any(conn =>
                targetConnectionIds.Any(targetId =>
                    conn.ConnectionId?.Contains(targetId) == true)))
                return true;

            // Check control flow tasks for connection references
            if (package.Tasks.Any(task =>
                targetConnectionIds.Any(targetId =>
                    task.ConnectionId?.Contains(targetId) == true)))
                return true;

            // Check data flow components for connection references
            return package.Tasks
                .Any(task => task.DataFlowComponents
                    .Any(comp => targetConnectionIds
                        .Any(targetId => comp.ConnectionId?.Contains(targetId) == true)));
        }
      

        /// <summary>
        /// Finishes the SSIS migration: replaces SQL from the extracted scripts, repoints connections,
        /// saves the modified packages and writes the log
        /// </summary>
        /// <param name="outputPath">Output directory containing the repointing structure and extracted SQL scripts</param>
        /// <exception cref="InvalidOperationException">Thrown when the repointing output directory does not exist</exception>
        public void FinishSsisMigration(string outputPath)
        { 
            // The steps run in a fixed order. SQL replacement goes first because its result is
            // handed to repointing. Saving comes after both so the written packages carry every
            // change. The log is written last so it holds the messages from all earlier steps.
            string outputDir = Path.Combine(outputPath, "repointing_output");
            string sqlOutputDir = Path.Combine(outputPath, "ssis_extracted_sql_scripts");
            // This is the only step here that throws. Every later call records its failures in
            // ErrorMessages and carries on, so a directory missing here stops the run before any
            // package is touched.
            CheckForEtlOutputDirectory(outputPath);
            // This can return null, for example when the SQL folder is missing or no packages were
            // loaded. That null is passed on to repointing as it is.
            SqlReplacementInfo elementModificationInfo = ReplaceSqlFromFiles(sqlOutputDir);
            RepointConnections(outputDir, elementModificationInfo);
            // The packages are saved under outputPath/repointing_output/<input folder
            // name>/<relative path>. That is the same tree CreateBaselineFolderStructure copies
            // into, so the saved packages overwrite the copied originals there.
            SaveModifiedPackages(outputDir);
            // Logs goes beside outputPath, not inside it. For example, "C:\out\run" gives
            // "C:\out\Logs". With a trailing separator, as in "C:\out\run\", GetDirectoryName
            // returns "C:\out\run", so the folder becomes "C:\out\run\Logs".
            var logDestinationDirectoryPath = Path.Combine(Path.GetDirectoryName(outputPath) ?? string.Empty, "Logs");
            SaveMessagesToLog(logDestinationDirectoryPath);
        }

        private static void CheckForEtlOutputDirectory(string outputPath)
        {
            var outputDir = Path.Combine(outputPath, "repointing_output");
            if (!Directory.Exists(outputDir))
        {
                throw new InvalidOperationException("Output directory structure for ETL repointing needs to be created first.");
            }
        }

        /// <summary>
        /// Generates a comprehensive SSIS package inventory by parsing files in the input directory
        /// </summary>
        /// <param name="inputPath">Directory containing SSIS package files</param>
        /// <param name="outputPath">Directory to save inventory results</param>
        /// <returns>Path to the output directory containing generated inventory files</returns>
        /// <exception cref="DirectoryNotFoundException">Thrown when inputPath does not exist</exception>
        public string GenerateInventory(string inputPath, string outputPath)
        {
            // The collections are replaced with new lists, not cleared. Lists a caller got before
            // this call keep their old contents and no longer reflect the handler.
            ResetCollections();
            // This runs after the reset, so its error lands in the new ErrorMessages list. It
            // throws to the caller instead of returning.
            ValidateDirectory(inputPath);

            // Use provided output path
            string inventoryDir = outputPath;
            
            try
            {
                Directory.CreateDirectory(inventoryDir);
            }
            catch (Exception ex)
            {
                string msg = $"Failed to create inventory directory {inventoryDir}: {ex.Message}";
                this.ErrorMessages.Add(msg);
                throw new InvalidOperationException(msg, ex);
            }

            // Track input/output for debugging
            StatusMessages.Add($"Input directory: {inputPath}");
            StatusMessages.Add($"Output directory: {inventoryDir}");

            try
            {
                // Find SSIS files
                var (projectFiles, packageFiles, connectionFiles) = FindSSISFiles(inputPath);

                // Parse files
                ParseProjects(projectFiles);
                // Projects must be parsed before packages and connections, because those two look
                // up their owning project in Projects.
                ParsePackages(packageFiles);

                // Parse connections
                ParseConnections(connectionFiles);

                // Analyze execution order
                this.executionOrderAnalyzer.AnalyzePackages(Packages);
                StatusMessages.Add($"Analyzed execution order for tasks and components");

                // Generate inventory
                var inventoryGenerator = new InventoryGenerator(Packages, Connections, Projects);

                try
                {
                    inventoryGenerator.GenerateAllInventories(inventoryDir);
                    StatusMessages.Add($"Generated inventory files in {inventoryDir}");
                }
                catch (Exception ex)
                {
                    string errorMsg = $"Error generating inventory files: {ex.Message}";
                    this.ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                }
            }
            catch (Exception ex)
            {
                string errorMsg = $"Error processing SSIS files: {ex.Message}";
                this.ErrorMessages.Add(errorMsg);
                StatusMessages.Add(errorMsg);
            }

            return inventoryDir;
        }

        /// <summary>
        /// Clears all target connections from the handler
        /// </summary>
        private void ClearTargetConnections()
        {
            this.targetConnections.Clear();
        }

        /// <summary>
        /// Repoints SSIS connections to use Snowflake by replacing ETL database configurations
        /// </summary>
        /// <param name="outputDirectory">Directory where modified packages will be saved</param>
        /// <param name="elementModificationInfo">Information about SQL changes made during preprocessing</param>
        public void RepointConnections(string outputDirectory, SqlReplacementInfo elementModificationInfo)
        {
            try
            {
                ValidatePackagesLoaded();

                // The Where is deferred, so the filter runs again on each enumeration: once by Any
                // and again inside the repointer.
                var targetPackages = this.Packages.Where(p => UsesTargetConnection(p, targetConnections));

                if (!targetPackages.Any())
                {
                    StatusMessages.Add("No packages found using the specified connections.");
                    return;
                }
               
                // Create connection repointer
                var repointer = new ConnectionRepointer(targetPackages, targetConnections, this.baseDirectoryPath,this.etlReportCalculator);
                // Repoint connections
                var etlContext = new ConnectionRepointingContext(this.etlReportCalculator, this.baseDirectoryPath, outputDirectory, elementModificationInfo);
                repointer.RepointConnections(etlContext);

                // Transfer messages
                StatusMessages.AddRange(repointer.StatusMessages);
                ErrorMessages.AddRange(repointer.ErrorMessages);
            }
            catch (Exception ex)
            {
                string errorMsg = $"No packages found while executing RepointConnections: {ex.Message}";
                ErrorMessages.Add(errorMsg);
            }
        }
        
        /// <summary>
        /// Extracts SQL files from packages that use the target connections and outputs them to the ssis_extracted_sql_scripts directory
        /// </summary>
        /// <param name="outputPath">Directory to save the extracted SQL files</param>
        /// <returns>Number of SQL files extracted</returns>
        public int ExtractSqlFiles(string outputPath)
        {
            try
            {
                ValidatePackagesLoaded();

                // Ensure output directory exists
                Directory.CreateDirectory(outputPath);

                // Filter packages that use any of the target connections
                var targetPackages = this.Packages.Where(p => UsesTargetConnection(p, targetConnections));

                if (!targetPackages.Any())
                {
                    StatusMessages.Add("No packages found using the specified connections.");
                    return 0;
                }

                var extractor = new PackageSqlExporter(
                    targetPackages,
                    baseDirectoryPath);
                var filesExtracted = 0;

                try
                {
                    filesExtracted = extractor.ExportSqlFiles(outputPath, targetConnections.Keys.ToHashSet());
                    // The message assumes the exporter writes into an ssis_extracted_sql_scripts
                    // subfolder of outputPath. FinishSsisMigration reads SQL back from that same
                    // subfolder.
                    StatusMessages.Add($"Generated {filesExtracted} SQL files for specified connections in {Path.Combine(outputPath, "ssis_extracted_sql_scripts")}");
                }
                catch (Exception ex)
                {
                    string errorMsg = $"Error exporting SQL files: {ex.Message}";
                    ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                }

                return filesExtracted;
            }
            catch (Exception ex)
            {
                string errorMsg = $"Error extracting SQL files: {ex.Message}";
                ErrorMessages.Add(errorMsg);
                StatusMessages.Add(errorMsg);
                return 0;
            }
        }

        /// <summary>
        /// Generates a consolidated SQL script from a specific package's components
        /// </summary>
        /// <param name="packageName">Name of the package to process</param>
        /// <param name="outputPath">Directory to save the generated script</param>
        /// <returns>Path to the generated script file, or null if no SQL code found</returns>
        public string GenerateConsolidatedScript(string packageName, string outputPath)
        {
            try
            {
                ValidatePackagesLoaded();

                // Create output directory if it doesn't exist
                try
                {
                    Directory.CreateDirectory(outputPath);
                }
                catch (Exception ex)
                {
                    string errorMsg = $"Failed to create output directory {outputPath}: {ex.Message}";
                    this.ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                    return null;
                }

                // Find the package
                var package = this.Packages.FirstOrDefault(p => string.Equals(p.Name, packageName, StringComparison.OrdinalIgnoreCase));
                if (package == null)
                {
                    string errorMsg = $"Package '{packageName}' not found.";
                    this.ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                    return null;
                }

                // Generate the consolidated script
                string consolidatedScript = package.GenerateConsolidatedScript();

                // Check if script is empty
                if (string.IsNullOrWhiteSpace(consolidatedScript))
                {
                    StatusMessages.Add($"No SQL code found in package '{package.Name}'");
                    return null;
                }

                // Create filename
                string scriptFileName = $"{package.Name}_consolidated.sql";
                string fullPath = Path.Combine(outputPath, scriptFileName);

                // Write to file
                try
                {
                    File.WriteAllText(fullPath, consolidatedScript);
                    StatusMessages.Add($"Generated consolidated SQL script for package '{package.Name}' at '{fullPath}'");
                    return fullPath;
                }
                catch (Exception ex)
                {
                    string errorMsg = $"Error writing script file {fullPath}: {ex.Message}";
                    this.ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                    return null;
                }
            }
            catch (Exception ex)
            {
                string errorMsg = $"Error generating consolidated script: {ex.Message}";
                this.ErrorMessages.Add(errorMsg);
                StatusMessages.Add(errorMsg);
                return null;
            }
        }

        /// <summary>
        /// Generates consolidated SQL scripts for all packages
        /// </summary>
        /// <param name="outputPath">Directory to save the generated scripts</param>
        /// <returns>Number of SQL scripts generated</returns>
        public int GenerateAllConsolidatedScripts(string outputPath)
        {
            try
            {
                ValidatePackagesLoaded();

                // Create the output directory structure
                string consolidatedScriptsDir = Path.Combine(outputPath, "consolidated_scripts");
                try
                {
                    Directory.CreateDirectory(outputPath);
                    Directory.CreateDirectory(consolidatedScriptsDir);
                }
                catch (Exception ex)
                {
                    string errorMsg = $"Failed to create output directory {consolidatedScriptsDir}: {ex.Message}";
                    this.ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                    return 0;
                }

                int totalScriptsGenerated = 0;

                // Process each package
                foreach (var package in this.Packages)
                {
                    try
                    {
                        // Generate consolidated script
                        string consolidatedScript = package.GenerateConsolidatedScript();
                        
                        // Check if script is empty
                        if (string.IsNullOrWhiteSpace(consolidatedScript))
                        {
                            // Packages with no SQL are skipped silently, and they are not counted
                            // in the returned total.
                            continue; // Skip packages with no SQL code
                        }
                        
                        // Get the relative path for directory structure
                        string relativePath = GetRelativePath(package.FilePath);
                        
                        // Create directory structure
                        string packageDir = Path.Combine(consolidatedScriptsDir, relativePath);
                        
                        try
                        {
                            Directory.CreateDirectory(packageDir);
                            
                            // Create script filename
                            string scriptFileName = $"{SanitizeFileName(package.Name)}_consolidated.sql";
                            
                            // Write script to file
                            File.WriteAllText(Path.Combine(packageDir, scriptFileName), consolidatedScript);
                            totalScriptsGenerated++;
                        }
                        catch (Exception ex)
                        {
                            string errorMsg = $"Error writing script for package {package.Name}: {ex.Message}";
                            this.ErrorMessages.Add(errorMsg);
                            StatusMessages.Add(errorMsg);
                        }
                    }
                    catch (Exception ex)
                    {
                        string errorMsg = $"Error processing package {package.Name}: {ex.Message}";
                        this.ErrorMessages.Add(errorMsg);
                        StatusMessages.Add(errorMsg);
                    }
                }
                
                StatusMessages.Add($"Generated {totalScriptsGenerated} consolidated SQL scripts in {consolidatedScriptsDir}");
                return totalScriptsGenerated;
            }
            catch (Exception ex)
            {
                string errorMsg = $"Error generating consolidated scripts: {ex.Message}";
                this.ErrorMessages.Add(errorMsg);
                StatusMessages.Add(errorMsg);
                return 0;
            }
        }

        /// <summary>
        /// Replaces SQL code in SSIS packages using files from a specified directory
        /// </summary>
        /// <param name="sqlDirectoryPath">Directory containing SQL files to use for replacement</param>
        /// <returns>Information about the SQL modifications made, if successful</returns>
        public SqlReplacementInfo? ReplaceSqlFromFiles(string sqlDirectoryPath)
        {
            SqlReplacementInfo? sqlReplacementInfo = null;
            try
            {
                ValidatePackagesLoaded();

                if (!Directory.Exists(sqlDirectoryPath))
                {
                    string errorMsg = $"SQL directory not found: {sqlDirectoryPath}";
                    ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                    return sqlReplacementInfo;
                }

                var context = new SqlReplaceContext(this.baseDirectoryPath);
        
                // Create a SQL replacer
                var replacer = new PackageSqlReplacer(
                    Packages,
                    this.baseDirectoryPath,
                    sqlDirectoryPath, context
                );
                            // Replace SQL in packages
                try
                {

                    sqlReplacementInfo = replacer.ReplaceSqlFromFiles(sqlDirectoryPath);

                    // Transfer any messages
                    StatusMessages.AddRange(replacer.StatusMessages);
                    ErrorMessages.AddRange(replacer.ErrorMessages);
                }
                catch (Exception ex)
                {
                    string errorMsg = $"Error replacing SQL from files: {ex.Message}";
                    ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                }

                return sqlReplacementInfo;
            }
            catch (Exception ex)
            {
                string errorMsg = $"Error in SQL replacement operation: {ex.Message}";
                ErrorMessages.Add(errorMsg);
                StatusMessages.Add(errorMsg);
                return sqlReplacementInfo;
            }
        }

        /// <summary>
        /// Saves all modified packages to the specified directory
        /// </summary>
        /// <param name="outputDirectory">Optional directory to save modified packages (defaults to original location)</param>
        /// <returns>List of paths to saved package files</returns>
        public List<string> SaveModifiedPackages(string outputDirectory = null)
        {
            try
            {
                ValidatePackagesLoaded();

                var savedPackages = new List<string>();

                // If no output directory specified, save in original location (risky)
                if (string.IsNullOrEmpty(outputDirectory))
                {
                    foreach (var package in this.Packages)
                    {
                        try
                        {
                            string packageDir = Path.GetDirectoryName(package.FilePath);
                            string packageName = SanitizeFileName(package.Name) + ".dtsx";
                            string outputPath = Path.Combine(packageDir, packageName);

                            // Save the package
                            package.Document.Save(outputPath);
                            savedPackages.Add(outputPath);
                            StatusMessages.Add($"Saved modified package to: {outputPath}");
                        }
                        catch (Exception ex)
                        {
                            string errorMsg = $"Error saving package {package.Name}: {ex.Message}";
                            this.ErrorMessages.Add(errorMsg);
                            StatusMessages.Add(errorMsg);
                        }
                    }

                    return savedPackages;
                }
                else
                {
                    // The input root folder name is inserted under outputDirectory. For example,
                    // base "C:\src\Proj" and output "D:\o" give "D:\o\Proj".
                    string destinationDirectory = this.CreateOutputFolderFromInput(outputDirectory);
                    // Save in new location, preserving directory structure
                    foreach (var package in this.Packages)
                    {
                        try
                        {

                            // Get the relative path of the package
                            string relativePath = GetRelativePath(package.FilePath);

                            // Create output directory structure
                            string outputPackageDir = Path.Combine(destinationDirectory, relativePath);
                            
                            try
                            {
                                Directory.CreateDirectory(outputPackageDir);
                            }
                            catch (Exception dirEx)
                            {
                                string dirErrorMsg = $"Error creating directory {outputPackageDir} for package {package.Name}: {dirEx.Message}";
                                this.ErrorMessages.Add(dirErrorMsg);
                                StatusMessages.Add(dirErrorMsg);
                                // A package whose folder cannot be created is skipped, and the
                                // others still get saved.
                                continue;
                            }

                            // Build output path
                            string packageName = SanitizeFileName(package.Name) + ".dtsx";
                            string outputPath = Path.Combine(outputPackageDir, packageName);

                            // Save the package
                            package.Document.Save(outputPath);
                            savedPackages.Add(outputPath);
                            StatusMessages.Add($"Saved modified package to: {outputPath}");
                        }
                        catch (Exception ex)
                        {
                            string errorMsg = $"Error saving package {package.Name}: {ex.Message}";
                            ErrorMessages.Add(errorMsg);
                            StatusMessages.Add(errorMsg);
                        }
                    }

                    return savedPackages;
                }
            }
            catch (Exception ex)
            {
                string errorMsg = $"Error saving modified packages: {ex.Message}";
                this.ErrorMessages.Add(errorMsg);
                StatusMessages.Add(errorMsg);
                return new List<string>();
            }
        }

        /// <summary>
        /// Recursively copies directory contents from source to destination, skipping specific files and folders
        /// </summary>
        /// <param name="sourceDir">Source directory path to copy from</param>
        /// <param name="destDir">Destination directory path to copy to</param>
        private void CopyDirectory(string sourceDir, string destDir)
        {
            // Create destination directory if it doesn't exist
            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }

            // Copy all files from the source directory, except skipped ones
            string[] files = Directory.GetFiles(sourceDir);
            foreach (string file in files)
            {
                if (!skipFiles.Contains(Path.GetFileName(file)))
                {
                    string destFile = Path.Combine(destDir, Path.GetFileName(file));
                    // Existing files at the destination are overwritten, so running this again
                    // refreshes the copy. Files present only at the destination are left in place.
                    File.Copy(file, destFile, true); // Overwrite if file exists
                }
            }

            // Recursively copy subdirectories, except skipped ones
            string[] directories = Directory.GetDirectories(sourceDir);
            foreach (string directory in directories)
            {
                if (!skipDirectories.Contains(Path.GetFileName(directory)))
                {
                    string destSubDir = Path.Combine(destDir, Path.GetFileName(directory));
                    CopyDirectory(directory, destSubDir);
                }
            }
        }

        /// <summary>
        /// Saves status and error messages to a log file for debugging
        /// </summary>
        /// <param name="logPath">Directory to save the log file</param>
        public void SaveMessagesToLog(string logPath)
        {
            try
            {
                // Create log directory if it doesn't exist
                if (!Directory.Exists(logPath))
                {
                    Directory.CreateDirectory(logPath);
                }

                // Combine messages
                var allMessages = new List<string>();

                // Add status messages with INFO prefix
                allMessages.AddRange(StatusMessages.Select(m => $"INFO: {m}"));
                // Add error messages with ERROR prefix
                allMessages.AddRange(ErrorMessages.Select(m => $"ERROR: {m}"));

                // Write to log file
                string logFilePath = Path.Combine(logPath, "ssis_migration.log");
                // Each call overwrites ssis_migration.log. The status line added just after this
                // is not part of the written file.
                File.WriteAllLines(logFilePath, allMessages);

                StatusMessages.Add($"Log messages saved to {logFilePath}");
            }
            catch (Exception ex)
            {
                // A failure to write the log is only recorded as a status message and never goes
                // into ErrorMessages.
                StatusMessages.Add($"Warning: Failed to save log messages: {ex.Message}");
            }
        }

        /// <summary>
        /// Creates a baseline folder structure for SSIS package outputs
        /// </summary>
        /// <param name="outputDirectory">The output directory where the baseline structure will be created</param>
        public void CreateBaselineFolderStructure(string outputDirectory)
        {
            try
            {
                if (string.IsNullOrEmpty(outputDirectory))
                {
                    string errorMsg = "Output directory path cannot be null or empty.";
                    this.ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                    return;
                }

                // Ensure output directory exists
                try
                {
                    Directory.CreateDirectory(outputDirectory);
                }
                catch (Exception ex)
                {
                    string errorMsg = $"Error creating output directory {outputDirectory}: {ex.Message}";
                    this.ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                    return;
                }

                // Create the destination directory for the baseline structure
                string destinationDirectory = Path.Combine(outputDirectory, "repointing_output");
                // The copy lands in outputDirectory/repointing_output/<input folder name>. This is
                // the directory CheckForEtlOutputDirectory later expects to exist.
                var destinationRepointingDir = this.CreateOutputFolderFromInput(destinationDirectory);

                // Copy the original directory structure to the destination
                try
                {
                    StatusMessages.Add($"Copying directory structure from {baseDirectoryPath} to {destinationRepointingDir}");
                    // skipDirectories includes ssis_extracted_sql_scripts, so extracted SQL kept
                    // inside the input tree is not copied into the baseline.
                    CopyDirectory(baseDirectoryPath, destinationRepointingDir);
                    StatusMessages.Add($"Successfully copied directory structure to {destinationRepointingDir}");
                }
                catch (Exception ex)
                {
                    string errorMsg = $"Error copying directory structure from {baseDirectoryPath} to {destinationDirectory}: {ex.Message}";
                    this.ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                    return;
                }
            }
            catch (Exception ex)
            {
                string errorMsg = $"Unexpected error creating baseline folder structure: {ex.Message}";
                this.ErrorMessages.Add(errorMsg);
                StatusMessages.Add(errorMsg);
            }
        }

        /// <summary>
        /// Resets collections and messages for a new processing operation
        /// </summary>
        private void ResetCollections()
        {
            Projects = new List<Project>();
            Packages = new List<Package>();
            Connections = new List<ConnectionManager>();
            StatusMessages = new List<string>();
            ErrorMessages = new List<string>();
        }

        /// <summary>
        /// Validates that a directory exists
        /// </summary>
        /// <param name="directoryPath">Directory to validate</param>
        private void ValidateDirectory(string directoryPath)
        {
            if (!Directory.Exists(directoryPath))
            {
                string errorMsg = $"Directory not found: {directoryPath}";
                this.ErrorMessages.Add(errorMsg);
                throw new DirectoryNotFoundException(errorMsg);
            }
        }

        /// <summary>
        /// Validates that packages have been loaded
        /// </summary>
        private void ValidatePackagesLoaded()
        {
            // This throws, but every public caller catches it and reports it in ErrorMessages, so
            // callers see an empty or null result instead of an exception.
            if (this.Packages == null || this.Packages.Count == 0)
            {
                string errorMsg = "No packages have been parsed. Call GenerateInventory first.";
                this.ErrorMessages.Add(errorMsg);
                throw new InvalidOperationException(errorMsg);
            }
        }

        /// <summary>
        /// Finds all relevant SSIS files in the specified directory
        /// </summary>
        /// <param name="inputPath">Directory to search</param>
        /// <returns>Tuple containing project files, package files, and connection files</returns>
        private (string[] projectFiles, string[] packageFiles, string[] connectionFiles) FindSSISFiles(string inputPath)
        {
            // Find all .dtproj files
            string[] projectFiles = Directory.GetFiles(inputPath, "*.dtproj", SearchOption.AllDirectories)
                .Where(file => !file.Contains("\\obj\\") && !file.Contains("/obj/") &&
                               !file.Contains("\\bin\\") && !file.Contains("/bin/"))
                .ToArray();

            // Find all .dtsx files
            string[] packageFiles = Directory.GetFiles(inputPath, "*.dtsx", SearchOption.AllDirectories)
                .Where(file => !file.Contains("\\obj\\") && !file.Contains("/obj/") &&
                               !file.Contains("\\bin\\") && !file.Contains("/bin/"))
                .ToArray();

            // Find all .conmgr files
            string[] connectionFiles = Directory.GetFiles(inputPath, "*.conmgr", SearchOption.AllDirectories)
                .Where(file => !file.Contains("\\obj\\") && !file.Contains("/obj/") &&
                               !file.Contains("\\bin\\") && !file.Contains("/bin/"))
                .ToArray();

            StatusMessages.Add($"Found {projectFiles.Length} project files, {packageFiles.Length} DTSX files and {connectionFiles.Length} CONMGR files");

            return (projectFiles, packageFiles, connectionFiles);
        }

        /// <summary>
        /// Parses project files and updates the Projects collection
        /// </summary>
        /// <param name="projectFiles">Array of project file paths</param>
        private void ParseProjects(string[] projectFiles)
        {
            foreach (var projectFile in projectFiles)
            {
                try
                {
                    // Parse the project file
                    var project = this.projectParser.Parse(projectFile);
                    this.ErrorMessages.AddRange(this.projectParser.ErrorMessages);

                    // Look for Project.params in the same directory
                    string projectDir = Path.GetDirectoryName(projectFile);
                    // Only a file named exactly Project.params in the project file's own folder is
                    // read. A failure there is recorded, and the project is still added without
                    // parameters.
                    string paramsFile = Path.Combine(projectDir, "Project.params");

                    if (File.Exists(paramsFile))
                    {
                        try
                        {
                            // Parse the params file
                            var parameters = this.projectParameterParser.Parse(paramsFile);
                            this.ErrorMessages.AddRange(this.projectParameterParser.ErrorMessages);

                            // Add parameters to project
                            project.Parameters.AddRange(parameters);
                            StatusMessages.Add($"Parsed {parameters.Count} parameters for project: {project.Name}");
                        }
                        catch (Exception ex)
                        {
                            string errorMsg = $"Error parsing parameters for {projectFile}: {ex.Message}";
                            this.ErrorMessages.Add(errorMsg);
                            StatusMessages.Add(errorMsg);
                        }
                    }

                    // Add project to collection
                    this.Projects.Add(project);
                    StatusMessages.Add($"Parsed project: {project.Name}");
                }
                catch (Exception ex)
                {
                    string errorMsg = $"Error parsing {projectFile}: {ex.Message}";
                    this.ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                }
            }
        }

        /// <summary>
        /// Parses package files and updates the Packages collection
        /// </summary>
        /// <param name="packageFiles">Array of package file paths</param>
        private void ParsePackages(string[] packageFiles)
        {
            foreach (var packageFile in packageFiles)
            {
                try
                {
                    // Parse the package file
                    var package = this.packageParser.Parse(packageFile);
                    this.ErrorMessages.AddRange(this.packageParser.ErrorMessages);
                    this.Packages.Add(package);

                    // Associate with project
                    string projectDir = FindProjectDirectory(packageFile);
                    // The project match uses exact, case-sensitive string equality. The package is
                    // kept either way, and without a match it is only reported as an orphan.
                    var project = this.Projects.FirstOrDefault(p => p.ProjectDirectory == projectDir);

                    if (project != null)
                    {
                        project.Packages.Add(package);
                        package.ProjectParameters.AddRange(project.Parameters);
                        StatusMessages.Add($"Associated package {package.Name} with project {project.Name}");
                    }
                    else
                    {
                        StatusMessages.Add($"Parsed orphan package: {package.Name}");
                    }
                }
                catch (Exception ex)
                {
                    string errorMsg = $"Error parsing {packageFile}: {ex.Message}";
                    this.ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                }
            }
        }

        /// <summary>
        /// Parses connection files and updates the Connections collection
        /// </summary>
        /// <param name="connectionFiles">Array of connection file paths</param>
        private void ParseConnections(string[] connectionFiles)
        {
            foreach (var connectionFile in connectionFiles)
            {
                try
                {
                    // Parse the connection file
                    var connection = this.connectionParser.Parse(connectionFile);
                    this.ErrorMessages.AddRange(this.connectionParser.ErrorMessages);
                    this.Connections.Add(connection);

                    // Associate with project
                    string projectDir = FindProjectDirectory(connectionFile);
                    var project = this.Projects.FirstOrDefault(p => p.ProjectDirectory == projectDir);

                    if (project != null)
                    {
                        project.ConnectionManagers.Add(connection);
                        StatusMessages.Add($"Associated connection {connection.Name} with project {project.Name}");
                    }
                    else
                    {
                        StatusMessages.Add($"Parsed orphan connection: {connection.Name}");
                    }
                }
                catch (Exception ex)
                {
                    string errorMsg = $"Error parsing {connectionFile}: {ex.Message}";
                    this.ErrorMessages.Add(errorMsg);
                    StatusMessages.Add(errorMsg);
                }
            }
        }
        /// <summary>
        /// Loads connection mappings from a file and sets them as the target connections
        /// </summary>
        /// <param name="mappingFile">Path to the file containing connection mappings mapping source system connections to Snowflake</param> 
        public void LoadAndSetConnectionMappings(string mappingFile)
        {
            // The old mappings are cleared before the file is checked. A missing or unreadable
            // file therefore leaves the map empty, which makes every package a target rather than
            // keeping the previous mappings.
            this.ClearTargetConnections();

            if (!File.Exists(mappingFile))
            {
                string errorMsg = $"Connection mapping file not found: {mappingFile}";
                this.ErrorMessages.Add(errorMsg);
                return;
            }

            try
            {
                string[] lines;
                try
                {
                    lines = File.ReadAllLines(mappingFile);
                }
                catch (Exception ex)
                {
                    string errorMsg = $"Error reading connection mappings file {mappingFile}: {ex.Message}";
                    this.ErrorMessages.Add(errorMsg);
                    return;
                }

                foreach (var line in lines)
                {
                    var parts = line.Split(',');
                    // Lines with fewer than seven comma-separated fields are skipped without a
                    // message. Fields past the seventh are ignored. The split does not handle
                    // quoting, so a comma inside a value shifts the later fields.
                    if (parts.Length >= 7)
                    {
                        // A repeated key replaces the earlier entry, so the last line for a
                        // connection ID wins.
                        this.targetConnections[parts[0]] = new SnowflakeConnectionInfo
                        {
                            Account = parts[1],
                            User = parts[2],
                            Database = parts[3],
                            Schema = parts[4],
                            Warehouse = parts[5],
                            Role = parts[6]
                        };
                        
                    }
                }
            }
            catch (Exception ex)
            {
                string errorMsg = $"Error loading connection mappings: {ex.Message}";
                this.ErrorMessages.Add(errorMsg);
            }
        }

        /// <summary>
        /// Finds the project directory for a given file path
        /// </summary>
        /// <param name="filePath">Path to a file within a project</param>
        /// <returns>The path to the project directory, or null if not found</returns>
        private string FindProjectDirectory(string filePath)
        {
            string directory = Path.GetDirectoryName(filePath);
            // This walks upward until some ancestor holds a .dtproj. The walk is not limited to
            // the input root, so a project file above the input folder can be picked up. The
            // result is null only when the file system root is passed.
            while (directory != null)
            {
                // Check if this directory contains a .dtproj file
                if (Directory.GetFiles(directory, "*.dtproj").Length > 0)
                {
                    return directory;
                }

                // Move up one directory level
                directory = Directory.GetParent(directory)?.FullName;
            }

            return null; // Project directory not found
        }

        /// <summary>
        /// Gets the relative path from the base directory to the given full path
        /// </summary>
        /// <param name="fullPath">Full path to convert to relative</param>
        /// <returns>Relative path</returns>
        private string GetRelativePath(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath) || string.IsNullOrEmpty(this.baseDirectoryPath))
            {
                return string.Empty;
            }

            string directoryPath = Path.GetDirectoryName(fullPath);

            // If the paths are the same, return empty string (no relative path needed)
            if (string.Equals(directoryPath, this.baseDirectoryPath, StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }

            // If the full path starts with the base path, return the relative portion
            if (directoryPath.StartsWith(this.baseDirectoryPath, StringComparison.OrdinalIgnoreCase))
            {
                // For example, base "C:\in" and file "C:\in\A\B\p.dtsx" give "A\B". The prefix
                // test ignores case.
                return directoryPath.Substring(this.baseDirectoryPath.Length).TrimStart(Path.DirectorySeparatorChar);
            }

            // Otherwise, use just the directory name as a fallback
            return Path.GetFileName(directoryPath);
        }
        
        private string CreateOutputFolderFromInput(string outputDirectory)
        {
            // Get the name of the input root folder
            string inputFolderName = Path.GetFileName(this.baseDirectoryPath.TrimEnd(Path.DirectorySeparatorChar));
            // Combine output path with the input root folder name
            return Path.Combine(outputDirectory, inputFolderName);
        }

        /// <summary>
        /// Sanitizes a file name by removing invalid characters
        /// </summary>
        /// <param name="name">The name to sanitize</param>
        /// <returns>Sanitized file name</returns>
        private string SanitizeFileName(string name)
        {
            char[] invalid = Path.GetInvalidFileNameChars();
            // Each run of invalid characters becomes a single underscore, and leading or trailing
            // invalid characters are dropped. For example, "a::b" gives "a_b" and ":a" gives "a".
            // A null name throws.
            return string.Join("_", name.Split(invalid, StringSplitOptions.RemoveEmptyEntries));
        }

        private readonly IEtlAndBiRepointingCalculator etlReportCalculator;
    }
}
