using System.ComponentModel.Composition;
using System.Text;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.OutputSerialization.Models;
using Snowflake.SnowConvert.EtlToDbt.Serialization;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Variables;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Service for initializing the dbt project structure with required directories and configuration files.
/// </summary>
[Export(typeof(IDbtProjectStructureWriter))]
public class DbtProjectStructureWriter : IDbtProjectStructureWriter
{
	private readonly IFileSystemService fileSystemService;

	private readonly IYamlSerializer yamlSerializer;

	private readonly IDbtPackageTracker packageTracker;

	private readonly IDbtProfileSpecWriter profileSpecWriter;

	private readonly ILogger logger;

	private readonly IEnumerable<string> defaultDirectories = ["models", "seeds", "tests", "macros"];

	/// <summary>
	/// Initializes a new instance of the DbtProjectStructureWriter class.
	/// </summary>
	/// <param name="fileSystemService">Service for file system operations.</param>
	/// <param name="yamlSerializer">Service for YAML serialization.</param>
	/// <param name="packageTracker">Service for tracking project package dependencies.</param>
	/// <param name="profileSpecWriter">Service for writing profiles.yml.</param>
	/// <param name="logger">Logger instance for recording initialization activities.</param>
	[ImportingConstructor]
	public DbtProjectStructureWriter(IFileSystemService fileSystemService, IYamlSerializer yamlSerializer, IDbtPackageTracker packageTracker, IDbtProfileSpecWriter profileSpecWriter, ILogger logger)
	{
		this.fileSystemService = fileSystemService;
		this.yamlSerializer = yamlSerializer;
		this.packageTracker = packageTracker;
		this.profileSpecWriter = profileSpecWriter;
		this.logger = logger;
	}

	/// <summary>
	/// Initializes the dbt project structure with required directories.
	/// </summary>
	/// <param name="outputPath">The dbt project output directory.</param>
	/// <returns>True if the project structure was initialized successfully; otherwise, false.</returns>
	public bool InitializeProjectStructure(string outputPath)
	{
		// Empty variables, contents and no bindings still produce the folders, dbt_project.yml and
		// a default profiles.yml.
		return InitializeProjectStructure(outputPath, [], new EtlDbtProjectContents([], "", null), null, null, null);
	}

	/// <summary>
	/// Initializes the dbt project structure with required directories and writes specification files.
	/// </summary>
	/// <param name="outputPath">The dbt project output directory.</param>
	/// <param name="variables">Collection of ETL variable definitions to include in vars configuration.</param>
	/// <param name="contents">Project contents containing folder hooks and project header comment.</param>
	/// <param name="binding">Optional output bindings to apply to the profiles.yml.</param>
	/// <param name="user">Optional user (login) value to set in the profiles.yml target.</param>
	/// <param name="validationError">Optional validation error to emit as a YAML comment in profiles.yml.</param>
	/// <returns>True if the project structure was initialized successfully; otherwise, false.</returns>
	public bool InitializeProjectStructure(string outputPath, IEnumerable<EtlVariableDefinition> variables, EtlDbtProjectContents contents, DbtBindingResolution? binding = null, string? user = null, DbtOutputBindingsValidationError? validationError = null)
	{
		bool success = CreateDirectories(outputPath);
		// Each step runs before its result is combined, so a failed directory still lets the spec
		// files be written; the result is the AND of all steps.
		success = WriteProjectSpecification(outputPath, variables, contents) && success;
		success = profileSpecWriter.WriteProfileSpecification(outputPath, binding, user, validationError) && success;
		
		return success;
	}

	/// <summary>
	/// Initializes the dbt project structure with required directories, writes specification files,
	/// and includes packages.yml generation when package references are provided.
	/// </summary>
	/// <param name="outputPath">The dbt project output directory.</param>
	/// <param name="variables">Collection of ETL variable definitions to include in vars configuration.</param>
	/// <param name="packageReferences">Collection of package names referenced by this project.</param>
	/// <param name="etlBasePath">The base path for ETL output structure.</param>
	/// <param name="contents">Project contents containing folder hooks and project header comment.</param>
	/// <param name="binding">Optional output bindings to apply to the profiles.yml.</param>
	/// <param name="user">Optional user (login) value to set in the profiles.yml target.</param>
	/// <param name="validationError">Optional validation error to emit as a YAML comment in profiles.yml.</param>
	/// <returns>True if the project structure was initialized successfully; otherwise, false.</returns>
	public bool InitializeProjectStructure(
		string outputPath,
		IEnumerable<EtlVariableDefinition> variables,
		ISet<string> packageReferences,
		string etlBasePath,
		EtlDbtProjectContents contents,
		DbtBindingResolution? binding = null,
		string? user = null,
		DbtOutputBindingsValidationError? validationError = null)
	{
		bool success = InitializeProjectStructure(outputPath, variables, contents, binding, user, validationError);
		// packages.yml is written after the rest and only changes the result when references
		// exist.
		success = WritePackagesSpecification(outputPath, packageReferences, etlBasePath) && success;
		
		return success;
	}

	private bool CreateDirectories(string outputPath)
	{
		bool allSuccessful = true;
		
		foreach (var directory in defaultDirectories) {
			// Every default folder is attempted; one failure does not stop the others.
			allSuccessful = CreateDirectory(outputPath, directory) && allSuccessful;
		}
		
		return allSuccessful;
	}

	private bool CreateDirectory(string outputPath, string directoryName)
	{
		try {
			var directoryPath = fileSystemService.PathCombine(outputPath, directoryName);
			fileSystemService.CreateDirectory(directoryPath);
			return true;
		} catch (Exception ex) {
			logger.LogError(ex, "Failed to create directory {DirectoryName} at {OutputPath}", directoryName, outputPath);
			return false;
		}
	}

	private bool WriteProjectSpecification(string outputPath, IEnumerable<EtlVariableDefinition> variables, EtlDbtProjectContents contents)
	{
		try {
			var folderHooks = contents.DbtArtifacts.OfType<DbtFolderHook>();
			var projectSpec = GetProjectSpecification(variables, folderHooks, contents.MartsOnSchemaChange);
			
			// Serialize project specification to YAML
			var projectSpecification = new StringBuilder(yamlSerializer.Serialize(projectSpec));
			
			var projectSpecFilePath = fileSystemService.PathCombine(outputPath, "dbt_project.yml");
			
			// A whitespace-only header is skipped so no empty comment line is written.
			if (!string.IsNullOrWhiteSpace(contents.ProjectHeaderComment)) {
				// Inserts at index 0 run in reverse order, giving '#', then the header, then a
				// newline, then the YAML.
				projectSpecification.Insert(0, Environment.NewLine);
				projectSpecification.Insert(0, contents.ProjectHeaderComment);
				projectSpecification.Insert(0, '#');
			}

			fileSystemService.WriteAllText(projectSpecFilePath, projectSpecification.ToString());
			
			logger.LogInformation("Wrote dbt project specification to {ProjectSpecFilePath}", projectSpecFilePath);
			return true;
		} catch (Exception ex) {
			logger.LogError(ex, "Failed to write dbt project specification");
			return false;
		}
	}

	private bool WritePackagesSpecification(string projectPath, ISet<string> packageReferences, string etlBasePath)
	{
		if (packageReferences.Count == 0) return true;

		try {
			var packageSpec = new DbtPackagesSpec(CreatePackageEntries(projectPath, packageReferences, etlBasePath));
			
			var spec = yamlSerializer.Serialize(packageSpec);
			var specFilePath = fileSystemService.PathCombine(projectPath, "packages.yml");
			
			fileSystemService.WriteAllText(specFilePath, spec);
			
			return true;
		} catch (Exception ex) {
			logger.LogError(ex, "Failed to write dbt packages specification");
			return false;
		}
	}

	private List<DbtLocalPackageEntry> CreatePackageEntries(string projectPath, ISet<string> packageReferences, string etlBasePath)
	{
		var packageEntries = new List<DbtLocalPackageEntry>();
		var packageNameToPrefix = packageTracker.GetRegisteredPackages()
			.GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
			.ToDictionary(g => g.Key, g => g.First().RelativeOutputPathPrefix ?? string.Empty, StringComparer.OrdinalIgnoreCase);
		
		foreach (var packageName in packageReferences) {
			// A missing name falls back to an empty prefix, so the path skips the prefix segment.
			var prefix = packageNameToPrefix.TryGetValue(packageName, out var p) ? p : string.Empty;
			var outputPath = string.IsNullOrEmpty(prefix)
				? fileSystemService.PathCombine(etlBasePath, packageName, "shared_projects")
				: fileSystemService.PathCombine(etlBasePath, prefix, packageName, "shared_projects");
			
			var relativePath = fileSystemService.GetRelativePath(projectPath, outputPath);
			// Forward slashes keep the package path the same across platforms.
			relativePath = relativePath.Replace('\\', '/');

			packageEntries.Add(new DbtLocalPackageEntry(relativePath));
		}

		return packageEntries;
	}

	private DbtProjectSpec GetProjectSpecification(IEnumerable<EtlVariableDefinition> variables, IEnumerable<DbtFolderHook> folderHooks, string martsOnSchemaChange)
	{
		// Folder hooks and the marts on_schema_change value go into the models configuration of
		// the project file.
		var projectConfiguration = DbtProjectModelsConfigurationBuilder.Build(folderHooks, martsOnSchemaChange, logger);
		
		var projectSpec = new DbtProjectSpec(
			name: "YOUR_PROJECT_NAME",
			version: "1.0.0",
			configVersion: 2,
			profile: "YOUR_PROFILE_NAME",
			modelPaths: ["models"],
			analysisPaths: ["analyses"],
			testPaths: ["tests"],
			seedPaths: ["seeds"],
			macroPaths: ["macros"],
			snapshotPaths: ["snapshots"],
			modelsFolderStructure: new DbtProjectModelsFolderStructure { ProjectConfiguration = projectConfiguration }
		);

		// Process variables if any were collected
		var varsDict = DbtProjectVarsBuilder.BuildVarsDictionary(variables);
		// vars is set only when there are variables, leaving the property unset when the
		// dictionary is empty.
		if (varsDict.Count > 0) {
			projectSpec.Vars = varsDict;
		}

		return projectSpec;
	}
}
