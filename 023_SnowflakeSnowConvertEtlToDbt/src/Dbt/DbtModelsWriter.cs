using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Writer component responsible for persisting dbt models to the filesystem.
/// </summary>
[Export(typeof(IDbtModelsWriter))]
public class DbtModelsWriter : IDbtModelsWriter
{
	private readonly IFileSystemService fileSystemService;

	private readonly ILogger logger;

	/// <summary>
	/// Initializes a new instance of the DbtModelsWriter class.
	/// </summary>
	/// <param name="fileSystemService">Service for file system operations.</param>
	/// <param name="logger">Logger instance for recording writer activities.</param>
	[ImportingConstructor]
	public DbtModelsWriter(IFileSystemService fileSystemService, ILogger logger)
	{
		this.fileSystemService = fileSystemService;
		this.logger = logger;
	}

	/// <summary>
	/// Writes dbt models to the specified output path.
	/// </summary>
	/// <param name="models">The collection of dbt models to write.</param>
	/// <param name="outputPath">The path where models will be written.</param>
	/// <returns>True if all models were written successfully; otherwise, false.</returns>
	public bool WriteModels(IEnumerable<IDbtModel> models, string outputPath)
	{
		// An empty prefix keeps models directly under the models folder plus the model's own path
		// parts.
		return WriteModels(models, outputPath, Array.Empty<string>());
	}

	/// <summary>
	/// Writes dbt models to the specified output path with optional model folder prefix.
	/// </summary>
	/// <param name="models">The collection of dbt models to write.</param>
	/// <param name="outputPath">The path where models will be written.</param>
	/// <param name="modelFolderPrefix">A collection of folder path element names to be prepended to the output model path.</param>
	/// <returns>True if all models were written successfully; otherwise, false.</returns>
	public bool WriteModels(IEnumerable<IDbtModel> models, string outputPath, IReadOnlyList<string> modelFolderPrefix)
	{
		bool writeSuccessful = true;
		foreach (var model in models) {
			// WriteModel runs first so every model is attempted even after an earlier failure; the
			// result is true only if all succeed, and true for no models.
			writeSuccessful = WriteModel(model, outputPath, modelFolderPrefix) && writeSuccessful;
		}
		return writeSuccessful;
	}

	/// <summary>
	/// Writes a single dbt model to the specified output path.
	/// </summary>
	/// <param name="model">The dbt model to write.</param>
	/// <param name="outputPath">The base output directory path.</param>
	/// <param name="modelFolderPrefix">A collection of folder path element names to be prepended to the output model path.</param>
	/// <returns>True if the model was written successfully; otherwise, false.</returns>
	private bool WriteModel(IDbtModel model, string outputPath, IReadOnlyList<string> modelFolderPrefix)
	{
		try {
			logger.LogInformation("Writing model {ModelName} to {OutputPath}", model.Name, outputPath);
			
			// The directory must exist before the file write, otherwise the write fails for new
			// nested folders.
			string modelSubfolderPath = CreateModelDirectory(outputPath, modelFolderPrefix, model.GetModelPathParts());

			// Write model file
			string fileName = model.Name + ".sql";
			var modelFilePath = fileSystemService.PathCombine(modelSubfolderPath, fileName);
			fileSystemService.WriteAllText(modelFilePath, model.GetModelContent());
			
			logger.LogInformation("Successfully wrote model {ModelName} to {OutputPath}", model.Name, outputPath);
			return true;
		} catch (Exception ex) {
			// Any exception is caught and logged so one bad model returns false instead of
			// stopping the batch.
			logger.LogError(ex, "Unexpected error when writing model {ModelName} to {OutputPath}", model.Name, outputPath);
			return false;
		}
	}

	private string CreateModelDirectory(string outputPath, IReadOnlyList<string> modelFolderPrefix, string[] modelPathParts)
	{
		// Prefix elements come before the model's own path parts, for example prefix ["a"] and
		// parts ["b","c"] give a/b/c under models.
		var relativeFolderPath = fileSystemService.JoinPaths([..modelFolderPrefix, ..modelPathParts]);
		// Everything is placed under the fixed models folder, which matches the model path
		// declared in dbt_project.yml.
		string modelSubfolderPath = fileSystemService.JoinPaths(outputPath, "models", relativeFolderPath);
		fileSystemService.CreateDirectory(modelSubfolderPath);

		return modelSubfolderPath;
	}
}
