using System.Diagnostics;

namespace Snowflake.SnowConvert.Cli.Services.Sandbox;

/// <summary>The captured exit code and output of one process.</summary>
public sealed record SandboxProcessResult(int ExitCode, string Output, string Error)
{
	public bool Ok => ExitCode == 0;
	public string Combined => Output + Environment.NewLine + Error;
}

/// <summary>Starts snow, docker and git without a shell: arguments stay a captured argv through Start.</summary>
public sealed class SandboxImageProcess : ISandboxImageProcess
{
	/// <summary>Exit status for a process the operating system never started (for example, an absent tool).</summary>
	internal const int NotStartedExitCode = -1;

	/// <inheritdoc />
	public async Task<SandboxProcessResult> RunAsync(
		string fileName,
		IReadOnlyList<string> arguments,
		string workingDirectory,
		CancellationToken cancellationToken)
	{
		// UseShellExecute false is required to redirect output, and ArgumentList passes each
		// argument as-is with no shell quoting or expansion.
		var start = new ProcessStartInfo(fileName)
		{
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		if (!string.IsNullOrWhiteSpace(workingDirectory))
		{
			start.WorkingDirectory = workingDirectory;
		}
		foreach (var argument in arguments)
		{
			start.ArgumentList.Add(argument);
		}
		try
		{
			using var process = Process.Start(start);
			if (process is null)
			{
				return NotStarted(fileName, "the process did not start");
			}
			// Both streams are drained at once before waiting; reading them one after the other,
			// or after exit, can deadlock when a pipe buffer fills.
			var output = process.StandardOutput.ReadToEndAsync(cancellationToken);
			var error = process.StandardError.ReadToEndAsync(cancellationToken);
			await process.WaitForExitAsync(cancellationToken);
			var code = process.ExitCode;
			// Cancellation is not caught here; it propagates to the caller and does not kill the
			// process.
			return new SandboxProcessResult(code, await output, await error);
		}
		catch (Exception exception) when (exception is System.ComponentModel.Win32Exception or InvalidOperationException)
		{
			return NotStarted(fileName, exception.Message);
		}
	}

	internal static SandboxProcessResult NotStarted(string fileName, string reason) =>
		new(NotStartedExitCode, string.Empty, $"Could not start {fileName}: {reason}. Check that {fileName} is installed and on PATH.");
}
