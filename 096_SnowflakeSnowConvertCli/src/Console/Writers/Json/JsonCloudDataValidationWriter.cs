using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.Cloud.Models;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// JSON-mode result writer for the cloud data validation workflow. Implements
/// <see cref="IResultWriter{TOptions,TState}"/> so it integrates with the job framework;
/// the result is recorded in the JSON envelope by the writer itself, so no
/// human-readable output is produced while JSON mode is active.
/// </summary>
public sealed class JsonCloudDataValidationWriter(
	IJsonEnvelopeWriter envelope,
	ConfigDisplayContext configDisplayContext) : IResultWriter<CloudDataValidationOptions, CloudDataValidationState>
{
	/// <summary>
	/// Title is shared with the job framework, which reads it through the interface.
	/// </summary>
	public string JobTitle => "Data Validation";

	/// <summary>
	/// False keeps the job framework from rendering a progress bar, which would corrupt
	/// machine-readable output.
	/// </summary>
	public bool SupportsProgressBar => false;

	/// <summary>
	/// Prints nothing so stdout carries only the envelope.
	/// </summary>
	public void WriteOptions(CloudDataValidationOptions options)
	{
		// Intentionally no-op: the resolved values are visible in the Result block's Identity field.
	}

	/// <summary>
	/// Each call overwrites the previous result, so the envelope holds only the latest state,
	/// including partially validated tables until the run finishes.
	/// </summary>
	public void WriteResults(CloudDataValidationState state)
	{
		// Called once per state-change publish; the latest state replaces the
		// previous result in the envelope.
		envelope.SetResult(CloudDataValidationJsonResult.From(state, configDisplayContext.Identity));
	}

	/// <summary>
	/// Must still return a string to satisfy the interface; empty output emits nothing.
	/// </summary>
	public string WriteProgressStatus(string currentAction)
	{
		// JSON mode is non-interactive — progress is meaningless. Returning empty
		// string keeps the Job base flow happy without producing any output.
		return string.Empty;
	}
}
