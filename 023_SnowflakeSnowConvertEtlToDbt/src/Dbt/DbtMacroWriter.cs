/*
 * Writes each dbt macro as a .sql file named after the macro, under outputPath/macros or under the
 * macro's own subfolder there, creating the folder first. A failure for one macro is logged and
 * turned into false without stopping the others.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;
using Microsoft.Extensions.Logging;
namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

[Export(typeof(IDbtMacroWriter))]
public class DbtMacroWriter : IDbtMacroWriter
{
	private readonly IFileSystemService fileSystemService;

	private readonly ILogger logger;

	[ImportingConstructor]
	public DbtMacroWriter(IFileSystemService fileSystemService, ILogger logger)
	{
		this.fileSystemService = fileSystemService;
		this.logger = logger;
	}

	public bool WriteMacros(IEnumerable<DbtMacro> macros, string outputPath)
	{
		bool writeSuccessful = true;
		foreach (var macro in macros) {
			// WriteMacro sits left of && so it runs for every macro even after an earlier failure,
			// while any single false keeps the overall result false.
			writeSuccessful = WriteMacro(macro, outputPath) && writeSuccessful;
		}
		return writeSuccessful;
	}

	private bool WriteMacro(DbtMacro macro, string outputPath)
	{
		try {
			var subfolder = string.IsNullOrEmpty(macro.Subfolder)
				? fileSystemService.PathCombine(outputPath, "macros")
				: fileSystemService.PathCombine(outputPath, "macros", macro.Subfolder)
			;
			fileSystemService.CreateDirectory(subfolder);
			var filename = fileSystemService.PathCombine(subfolder, $"{macro.Name}.sql");
			fileSystemService.WriteAllText(filename, macro.GetContent());
			logger.LogInformation("Wrote macro {MacroName} to {FilePath}", macro.Name, filename);
			return true;
		} catch (Exception ex) {
			logger.LogError(
				"Unexpected error when writing macro {MacroName} to {FilePath}: {ErrorMessage}",
				macro.Name, outputPath, ex.Message);
			return false;
		}
	}
}
