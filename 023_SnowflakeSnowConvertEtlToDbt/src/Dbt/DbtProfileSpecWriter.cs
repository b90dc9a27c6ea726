using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.Bindings;
using Snowflake.SnowConvert.EtlToDbt.Dbt.FileSpecifications;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Snowflake.SnowConvert.EtlToDbt.Serialization;
using Microsoft.Extensions.Logging;
namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Service for writing the dbt profiles.yml file with Snowflake connection configuration.
/// </summary>
[Export(typeof(IDbtProfileSpecWriter))]
public class DbtProfileSpecWriter : IDbtProfileSpecWriter
{
	private readonly IFileSystemService fileSystemService;

	private readonly IYamlSerializer yamlSerializer;

	private readonly ILogger logger;

	[ImportingConstructor]
	public DbtProfileSpecWriter(IFileSystemService fileSystemService, IYamlSerializer yamlSerializer, ILogger logger)
	{
		this.fileSystemService = fileSystemService;
		this.yamlSerializer = yamlSerializer;
		this.logger = logger;
	}

	/// <summary>
	/// Writes the profiles.yml specification file to the project directory.
	/// </summary>
	/// <param name="outputPath">The dbt project output directory.</param>
	/// <param name="binding">Optional output bindings to apply to the profile (database, schema, warehouse, role, account, name).</param>
	/// <param name="user">Optional user (login) value to set in the profile target.</param>
	/// <param name="validationError">Optional validation error to emit as a YAML comment at the start of the profiles.yml.</param>
	/// <returns>True if profiles.yml was written successfully; otherwise, false.</returns>
	public bool WriteProfileSpecification(string outputPath, DbtBindingResolution? binding, string? user, DbtOutputBindingsValidationError? validationError)
	{
		try {
			var profileSpec = new DbtProfileSpec();
			var profileDictionary = profileSpec.GetProfileDictionary();

			// Apply bindings if any were resolved
			if (binding?.Database != null || binding?.Schema != null || user != null || binding?.Role != null || binding?.Warehouse != null || binding?.Account != null) {
				// Only the first profile's first output target is changed; the default spec is
				// assumed to hold at least one of each, otherwise First throws and the catch
				// returns false.
				var output = profileDictionary.Values.First().Outputs.Values.First();
				// Each field is overwritten only when non-null, so missing bindings keep the
				// default values.
				if (binding?.Database != null) { output.Database = binding.Database; }
				if (binding?.Schema != null) { output.Schema = binding.Schema; }
				if (user != null) { output.User = user; }
				if (binding?.Role != null) { output.Role = binding.Role; }
				if (binding?.Warehouse != null) { output.Warehouse = binding.Warehouse; }
				if (binding?.Account != null) { output.Account = binding.Account; }
			}

			// Serialize to YAML
			var profileContent = yamlSerializer.Serialize(profileDictionary);

			// Prepend validation error as YAML comment if present
			if (validationError != null) {
				// The header goes before the YAML so the error shows at the top of the file, and
				// as comments it does not change the parsed profile.
				profileContent = validationError.ToYamlCommentHeader() + profileContent;
			}
			
			// Write to profiles.yml in project root directory
			var profileFilePath = fileSystemService.PathCombine(outputPath, "profiles.yml");
			fileSystemService.WriteAllText(profileFilePath, profileContent);
			
			logger.LogInformation("Wrote dbt profile specification to {ProfileFilePath}", profileFilePath);
			return true;
		}
		catch (Exception ex) {
			logger.LogError(ex, "Failed to write dbt profile specification");
			return false;
		}
	}
}
