/*
 * Loads class symbols for the Gradle dependencies of the input project and writes them out as
 * Scala sources. ExecuteTask finds a build file and passes it to ExtractDependencies, which asks
 * the dependency finder for each dependency. ProcessDependency then makes sure the dependency's
 * javap files exist in a temp folder, extracting them if needed, and ParseJavap turns each one
 * into a pretty-printed .scala file under dependeciesOutputPath. A missing build file is not a
 * failure: the task logs it and returns true.
 */
using Microsoft.Extensions.Logging;
using static Miberia.Common.Tasks.EFCustomTask;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.Javap.Parser;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System;
using System.IO;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Common.Text;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks
{
    [ExcludeFromCodeCoverage]
    public class DependencyExtractionTask : CustomTaskBase
    {
        [TaskParam(Required = true)]
        private string inputPath;

        [TaskParam(Required = true)]
        private string dependeciesOutputPath;

        private readonly IGradleDependencyFinder dependencyFinder;

        private readonly IJarExtractor extractor;

        private readonly JavapParser javapParser;

        private readonly string package = "package";

        /// <summary>
        /// Each collaborator may be passed as null, in which case a default is built; the default
        /// finder has SparkExclusiveDependencies set.
        /// </summary>
        public DependencyExtractionTask(IGradleDependencyFinder finder, IJarExtractor extractor, JavapParser parser) : base("Loading Dependencies")
        {
            dependencyFinder = finder ?? new GradleDependencyFinder
            {
                SparkExclusiveDependencies = true,
            };

            this.extractor = extractor ?? new JarExtractor(new JarDownloader());
            javapParser = parser ?? new JavapParser();
        }

        public override bool ExecuteTask()
        {
            // "build.gradle" is searched in all subdirectories, but "build.gradle.kts" only in the
            // top folder; the first match wins when several exist.
            var buildGradlePath = Directory.GetFiles(inputPath, "build.gradle", SearchOption.AllDirectories).FirstOrDefault()
                ?? Directory.GetFiles(inputPath, "build.gradle.kts").FirstOrDefault();


            if (string.IsNullOrEmpty(buildGradlePath))
            {
                Logger?.LogInformation("Could not find Gradle Build file, skipping dependency loading");
                return true;
            }

            ExtractDependencies(buildGradlePath);


            return true;
        }

        internal void ExtractDependencies(string filePath)
        {
            foreach (var dependency in dependencyFinder.GetDependenciesFromFile(filePath))
            {
                if (!ProcessDependency(dependency))
                {
                    Logger.LogError("Could not processed dependency {GroupId}.{ArtifactId}.{Version}", dependency.GroupId, dependency.ArtifactId, dependency.Version );
                }
            }
        }

        private bool ProcessDependency(JarDependency dependency)
        {
            Logger?.LogInformation("Processing dependency {GroupId}.{ArtifactId}.{Version}", dependency.GroupId, dependency.ArtifactId, dependency.Version);

            // Each dependency gets a folder named group.artifact.version, e.g. group "org.x",
            // artifact "lib", version "1.0" gives "org.x.lib.1.0"; a folder that already holds any
            // file, at any depth, counts as done and is skipped.
            var outputPath = Path.Combine(dependeciesOutputPath, $"{dependency.GroupId}.{dependency.ArtifactId}.{dependency.Version}");
            if (Directory.Exists(outputPath) && Directory.GetFiles(outputPath, "*", SearchOption.AllDirectories).Any())
            {
                Logger?.LogInformation("Dependency {ArtifactId} was already processed, skipping it", dependency.ArtifactId);
                return true;
            }

            // Extracted files are kept in a temp folder with the same name; when that folder
            // already holds files, extraction is skipped and only the parsing step runs again.
            var dependencyRootFolder = Path.Combine(Path.GetTempPath(), "Miberia", "dependencies", $"{dependency.GroupId}.{dependency.ArtifactId}.{dependency.Version}");

            if (!Directory.Exists(dependencyRootFolder) || !Directory.GetFiles(dependencyRootFolder, "*", SearchOption.AllDirectories).Any())
            {
                // When extraction fails, the dependency is logged as not found and processing
                // moves on, with nothing written for it.
                if(!extractor.ExtractAllClassSymbols(dependency.GroupId, dependency.ArtifactId, dependency.Version, package, dependencyRootFolder))
                {
                    Logger?.LogInformation("Could not find {GroupId}.{ArtifactId}.{Version} on Maven Central", dependency.GroupId, dependency.ArtifactId, dependency.Version);
                    return true;
                }
            }
            else
            {
                Logger?.LogInformation("Dependency {ArtifactId} was already downloaded. Continue symbol extraction", dependency.ArtifactId);
            }

            // Only files directly in the temp folder are parsed, not subfolders; each output keeps
            // the file's name without extension, e.g. "Foo.txt" becomes "Foo.scala" in the
            // dependency's output folder.
            foreach (var file in Directory.GetFiles(dependencyRootFolder))
            {
                ParseJavap(file, Path.Combine(outputPath, Path.GetFileNameWithoutExtension(file)));
            }
            return true;
        }

        private void ParseJavap(string filePath, string outputPath)
        {
            var directoryPath = Path.GetDirectoryName(outputPath);
            // The output folder is created when the first file is written into it.
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            PrettyPrinterOptions printOptions = PrettyPrinterOptions.Spaced();
            using var stream = File.OpenRead(filePath);
            var source = javapParser.Parse(Path.GetFileName(filePath), stream, null, null);
            // A file that fails to parse is logged and skipped, and the dependency's remaining
            // files are still processed.
            if (source.Root == null)
            {
                Logger?.LogError("Could not parse Javap File {FilePath}", filePath);
                return;
            }

            SclPrettyPrinter.Instance.Print(source.Root, outputPath + ".scala", printOptions);
        }
    }
}
