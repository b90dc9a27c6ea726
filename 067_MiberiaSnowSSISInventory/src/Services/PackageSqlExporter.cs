/*
 * Writes SQL taken from parsed packages to disk in two forms: one file per SQL statement found on
 * a task or a data flow component, and one consolidated script per package. ExportSqlFiles writes
 * under an "ssis_extracted_sql_scripts" subfolder, running the task pass and then the data flow
 * component pass and adding up the files each writes. ExportConsolidatedScripts writes under
 * "consolidated_scripts", using the text returned by each package's GenerateConsolidatedScript.
 * Both mirror each package's folder relative to basePath through GetRelativePath and build file
 * names with SanitizeFileName. Only the per-file export applies the targetConnections filter, and
 * an empty set means no filtering.
 */
using Miberia.Snow.SSISInventory.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Miberia.Snow.SSISInventory.Services
{
    /// <summary>
    /// SSIS Package SQL Exporter: specialization for exporting 
    /// extracted raw SQL code to separated SQL files per Package/Task/Container 
    /// and also generates SQL script file with the consolidated code extracted
    /// </summary>
    public class PackageSqlExporter
    {
        /// <summary>
        /// Every export pass enumerates this sequence again from the start, so a lazily computed
        /// sequence is re-evaluated once per pass.
        /// </summary>
        private readonly IEnumerable<Package> packages;
        /// <summary>
        /// Root folder used to work out each package's relative output folder; when it is null or
        /// empty, every package writes at the top of the output folder.
        /// </summary>
        private readonly string basePath;

        public PackageSqlExporter(IEnumerable<Package> packages, string basePath)
        {
            this.basePath = basePath;
            this.packages = packages;
        }

        /// <summary>
        /// Returns the number of files written across both passes. targetConnections must not be
        /// null because its Count is read; an empty set exports every SQL-bearing task and
        /// component.
        /// </summary>
        public int ExportSqlFiles(string outputPath, HashSet<string> targetConnections)
        {
            int exportedFiles = 0;
            // The parameter is reassigned here so that both passes below write inside the same
            // subfolder.
            outputPath = Path.Join(outputPath, "ssis_extracted_sql_scripts");

            // Create output directory if it doesn't exist
            Directory.CreateDirectory(outputPath);

            // Export Tasks SQL
            exportedFiles += ExportTaskSql(outputPath, targetConnections);

            // Export Data Flow Components SQL
            exportedFiles += ExportDataFlowComponentSql(outputPath, targetConnections);

            return exportedFiles;
        }

        /// <summary>
        /// Writes to outputPath\consolidated_scripts with no connection filter, and counts only the
        /// packages whose script is not blank.
        /// </summary>
        public int ExportConsolidatedScripts(string outputPath)
        {
            int exportedFiles = 0;
            
            // Create base consolidated scripts directory
            string consolidatedDir = Path.Combine(outputPath, "consolidated_scripts");
            Directory.CreateDirectory(consolidatedDir);
            
            foreach (var package in packages)
            {
                // Calculate relative path to maintain structure
                string relativePath = GetRelativePath(package.FilePath);
                // For example, with basePath C:\ssis and a package at
                // C:\ssis\sales\daily\Load.dtsx whose name is Load, the script goes to
                // consolidated_scripts\sales\daily\Load_consolidated.sql.
                string packageOutputDir = Path.Combine(consolidatedDir, relativePath);
                
                // Ensure the directory structure exists
                Directory.CreateDirectory(packageOutputDir);
                
                // Save the consolidated script under the package's relative folder
                string scriptFileName = $"{SanitizeFileName(package.Name)}_consolidated.sql";
                string scriptFilePath = Path.Combine(packageOutputDir, scriptFileName);
                
                // Consolidate all tasks in execution order
                string script = package.GenerateConsolidatedScript();

                // The package folder has already been created, so a package with a blank script
                // leaves an empty folder that is not counted.
                if (!string.IsNullOrWhiteSpace(script))
                {
                    File.WriteAllText(scriptFilePath, script);
                    exportedFiles++;
                }
            }
            
            return exportedFiles;
        }

        /// <summary>
        /// Writes one file per task into outputPath\relativePath\packageName and returns how many
        /// it wrote.
        /// </summary>
        private int ExportTaskSql(string outputPath, HashSet<string> targetConnections)
        {
            int count = 0;

            foreach (var package in this.packages)
            {
                string relativePath = GetRelativePath(package.FilePath);
                string packagesFolderPath = Path.Combine(outputPath, relativePath, package.Name);

                // This lazy query runs twice, once for Any and once for the foreach.
                var tasksWithSql = package.Tasks.Where(t => t.ContainsSQLCode && !string.IsNullOrWhiteSpace(t.SqlCommand));

                if (tasksWithSql.Any())
                {
                    // The folder is created before the connection filter runs, so a package whose
                    // SQL tasks are all filtered out still gets an empty folder.
                    Directory.CreateDirectory(packagesFolderPath);

                    foreach (var task in tasksWithSql)
                    {
                        if (this.ShouldSkipTask(task, targetConnections))
                        {
                            continue;
                        }

                        string sanitizedTaskName = SanitizeFileName(task.Name);

                        // A null container name becomes an empty prefix, which gives file names
                        // that start with a dot, such as ".LoadStage.sql".
                        string prefix = SanitizeFileName(task.ParentContainerName ?? string.Empty);
                        // The file name is not unique per task. Two tasks with the same container
                        // and sanitized name overwrite each other, and the count still grows for
                        // both. The prefix is sanitized the same way as the task name.
                        string file = $"{prefix}.{sanitizedTaskName}.sql";

                        string fullFilePath = Path.Combine(packagesFolderPath, file);

                        // Each header ends with CRLF and stamps the local time, so two runs never
                        // produce identical file contents.
                        string content = $"-- SQL from package: {package.Name}\r\n" +
                                        $"-- Task: {task.Name} ({task.TaskType})\r\n" +
                                        $"-- Extracted: {DateTime.Now}\r\n\r\n" + 
                                        task.SqlCommand;

                        // An existing file at this path is replaced without any warning.
                        File.WriteAllText(fullFilePath, content);

                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Tasks with the type "Microsoft.Pipeline" are treated as data flow tasks. Each of their
        /// SQL-bearing components can yield up to two counted files: one for SqlCommand and one for
        /// SqlCommandParam. The package folder is created whenever a data flow task exists, even if
        /// no file is written.
        /// </summary>
        private int ExportDataFlowComponentSql(string outputPath, HashSet<string> targetConnections)
        {
            int count = 0;

            foreach (var package in this.packages)
            {
                string relativePath = GetRelativePath(package.FilePath);
                string packageFolderPath = Path.Combine(outputPath, relativePath, package.Name);

                // Find Data Flow tasks
                var dataFlowTasks = package.Tasks.Where(t => t.TaskType == "Microsoft.Pipeline");

                if (dataFlowTasks.Any())
                {
                    Directory.CreateDirectory(packageFolderPath);

                    foreach (var dataFlowTask in dataFlowTasks)
                    {
                        // This name prefixes both the SqlCommand and SqlCommandParam files.
                        string taskFolderPath = SanitizeFileName(dataFlowTask.ParentContainerName + '.' + dataFlowTask.Name);

                        foreach (var component in dataFlowTask.DataFlowComponents.Where(c => c.ContainsSQLCode))
                        {
                            if (this.ShouldSkipComponent(component, targetConnections))
                            {
                                continue;
                            }

                            // This is a segment of the file name, not a directory, because both
                            // files are written flat into the package folder.
                            string componentFolderPath = SanitizeFileName(component.Name);

                            // Save SQL Command if present
                            if (!string.IsNullOrWhiteSpace(component.SqlCommand))
                            {
                                string prefix = taskFolderPath;
                                string fileName = $"{prefix}.{componentFolderPath}.SqlCommand.sql";
                                string fullFilePath = Path.Combine(packageFolderPath, fileName);

                                // The "Data Flow" line here uses the component's
                                // ParentContainerName, while the parameter file below uses the
                                // data flow task's name.
                                string content = $"-- SQL from package: {package.Name}\r\n" +
                                                $"-- Data Flow: {component.ParentContainerName}\r\n" +
                                                $"-- Component: {component.Name} ({component.ComponentType})\r\n" +
                                                $"-- Extracted: {DateTime.Now}\r\n\r\n" +
                                                component.SqlCommand;

                                File.WriteAllText(fullFilePath, content);
                                count++;
                            }

                            // Save SQL Command Parameter if present
                            if (!string.IsNullOrWhiteSpace(component.SqlCommandParam))
                            {
                                string componentFilePath = $"{taskFolderPath}.{componentFolderPath}.SqlCommandParam.sql";
                                string fullFilePath = Path.Combine(packageFolderPath, componentFilePath);

                                string content = $"-- SQL from package: {package.Name}\r\n" +
                                                $"-- Data Flow: {dataFlowTask.Name}\r\n" +
                                                $"-- Component: {component.Name} ({component.ComponentType})\r\n" +
                                                $"-- Extracted: {DateTime.Now}\r\n\r\n" +
                                                component.SqlCommandParam;

                                File.WriteAllText(fullFilePath, content);
                                count++;
                            }
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// With a non-empty set, a task is kept only when its ConnectionId is an exact member under
        /// the set's own comparer. A task with a null ConnectionId is therefore dropped unless the
        /// set contains null.
        /// </summary>
        private bool ShouldSkipTask(Task task, HashSet<string> targetConnections)
        {
            return targetConnections.Count > 0 && !targetConnections.Contains(task.ConnectionId);
        }

        private bool ShouldSkipComponent(DataFlowComponent component, HashSet<string> targetConnections)
        {
            // Unlike tasks, components match when any target is an ordinal substring of their
            // ConnectionId. For example, target "ConnA" keeps a component whose ConnectionId is
            // "Package.ConnA", whereas a task with that same ConnectionId would be skipped. A null
            // ConnectionId never matches.
            return targetConnections.Count > 0 && !targetConnections.Any(targetId => component.ConnectionId?.Contains(targetId) ?? false);
        }

        private string SanitizeFileName(string name)
        {
            // Remove invalid file name characters
            var invalid = Path.GetInvalidFileNameChars();
            // Splitting on invalid characters with RemoveEmptyEntries and joining with "_"
            // collapses each run of them into one underscore and drops any at the ends. On
            // Windows, "a<>b?" becomes "a_b", and an empty name stays empty. A null name throws,
            // which is why the task prefix is coalesced to an empty string before this call.
            return string.Join("_", name.Split(invalid, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Returns the package file's folder relative to basePath. The result is empty when either
        /// path is missing or the file sits directly in basePath, and it is only the last folder
        /// name when the file lies outside basePath.
        /// </summary>
        private string GetRelativePath(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath) || string.IsNullOrEmpty(basePath))
            {
                return string.Empty;
            }

            string directoryPath = Path.GetDirectoryName(fullPath);

            if (string.Equals(directoryPath, basePath, StringComparison.OrdinalIgnoreCase))
            {
                return string.Empty;
            }

            // The prefix test requires a separator after basePath, so a sibling folder such as
            // "base2" under basePath "base" does not match.
            if (directoryPath.StartsWith(basePath.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                // The length cut uses the untrimmed basePath, and TrimStart removes any separator
                // left over. For example, C:\ssis\sales\daily with basePath C:\ssis gives
                // "\sales\daily", which becomes "sales\daily".
                return directoryPath.Substring(basePath.Length).TrimStart(Path.DirectorySeparatorChar);
            }

            // For example, C:\other\etl gives "etl", so packages from different trees that share a
            // folder name write into the same output folder.
            return Path.GetFileName(directoryPath);
        }
    }
}
