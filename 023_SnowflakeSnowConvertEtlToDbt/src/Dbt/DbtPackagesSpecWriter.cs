using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Serialization;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Microsoft.Extensions.Logging;
namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Service for writing packages.yml file with local directory references.
/// </summary>
[Export(typeof(IDbtPackagesSpecWriter))]
public class DbtPackagesSpecWriter : IDbtPackagesSpecWriter
{
	private readonly IFileSystemService fileSystemService;

	private readonly IYamlSerializer yamlSerializer;

	private readonly IDbtPackageTracker packageTracker;

	private readonly ILogger logger;

	[ImportingConstructor]
	public DbtPackagesSpecWriter(IFileSystemService fileSystemService, IYamlSerializer yamlSerializer, IDbtPackageTracker packageTracker, ILogger logger)
	{
		this.fileSystemService = fileSystemService;
		this.yamlSerializer = yamlSerializer;
		this.packageTracker = packageTracker;
		this.logger = logger;
	}

	/// <summary>
	/// Writes the packages.yml file with local directory references to project packages.
	/// </summary>
	/// <param name="projectPath">The dbt project output directory.</param>
	/// <param name="packageReferences">Collection of package names that are referenced.</param>
	/// <param name="etlBasePath">The base path for ETL output structure.</param>
	/// <returns>True if packages.yml was written successfully; otherwise, false.</returns>
	public bool WritePackagesSpecification(string projectPath, ISet<string> packageReferences, string etlBasePath)
	{
		// With no references, no packages.yml is written at all and the call counts as success.
		if (packageReferences.Count == 0) return true;

		try {
			// Names are grouped case-insensitively and the first registration wins, so duplicate
			// names differing only by case share one prefix and ToDictionary does not throw.
			var packageNameToPrefix = packageTracker.GetRegisteredPackages()
				.GroupBy(package => package.Name, StringComparer.OrdinalIgnoreCase)
				.ToDictionary(group => group.Key, group => group.First().RelativeOutputPathPrefix ?? string.Empty, StringComparer.OrdinalIgnoreCase);
			var packageEntries = new List<DbtLocalPackageEntry>();

			foreach (var packageName in packageReferences) {
				// An unregistered name leaves prefix null, which is treated like an empty prefix
				// below.
				packageNameToPrefix.TryGetValue(packageName, out var prefix);
				// Example: base "out", prefix "p", name "pkg" gives out/p/pkg/shared_projects;
				// with no prefix, out/pkg/shared_projects.
				var outputPath = string.IsNullOrEmpty(prefix)
					? fileSystemService.PathCombine(etlBasePath, packageName, "shared_projects")
					: fileSystemService.PathCombine(etlBasePath, prefix, packageName, "shared_projects");
				
				var relativePath = fileSystemService.GetRelativePath(projectPath, outputPath);
				// Backslashes become forward slashes so the local path in YAML is the same on
				// every platform.
				relativePath = relativePath.Replace('\\', '/');

				packageEntries.Add(new DbtLocalPackageEntry(relativePath));
			}

			var packageSpec = new DbtPackagesSpec(packageEntries);
			
			var specFilePath = fileSystemService.PathCombine(projectPath, "packages.yml");
			var spec = yamlSerializer.Serialize(packageSpec);
			
			fileSystemService.WriteAllText(specFilePath, spec);
			
			return true;
		} catch (Exception ex) {
			logger.LogError(ex, "Failed to write dbt packages specification");
			return false;
		}
	}
}
