/*
 * Runs `docker load -i` on a tarball as a child process and collects its stdout and stderr. It
 * then returns the image reference from the last "Loaded image:" line, or a DMG0048 failure if the
 * process cannot start, exits nonzero or never reports that line. Cancelling the token kills the
 * process.
 */
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// <c>docker load -i</c> a local tarball into the daemon.
/// </summary>
public partial class DockerImageLoader : IDockerImageLoader
{
    private readonly ILogger<DockerImageLoader> logger;

    public DockerImageLoader(ILogger<DockerImageLoader> logger)
        => this.logger = logger;

    public async Task<Result<string>> LoadAsync(
        string tarballPath,
        CancellationToken cancellationToken = default)
    {
        this.logger.LogInformation("docker load -i {Tarball}", tarballPath);

        var stdout = new StringBuilder();
        var stderr = new StringBuilder();
        var proc = new ShellProcess("docker", ["load", "-i", tarballPath]);
        if (!proc.Start())
        {
            return Result<string>.Failure("DMG0048", ("message", "Failed to start docker process."));
        }

        proc.HandleStandardOutput((_, ev) =>
        {
            if (ev.Data is not null)
            {
                stdout.AppendLine(ev.Data);
            }
        });
        proc.HandleStandardError((_, ev) =>
        {
            if (ev.Data is not null)
            {
                stderr.AppendLine(ev.Data);
            }
        });

        // Disposing the registration when the method returns means a later cancel no longer tries
        // to kill a finished process.
        using var ctr = cancellationToken.Register(() => proc.Kill());

        var exitCode = await proc.WaitForExitAsync();
        // Stdout comes first, then stderr, so a "Loaded image:" line in either stream is found,
        // and a nonzero exit reports both.
        var output = stdout + stderr.ToString();

        if (exitCode != 0)
        {
            return Result<string>.Failure(
                "DMG0048",
                ("message", output.Trim()),
                ("tarball", tarballPath));
        }

        var imageRef = ParseLoadedImageRef(output);
        if (imageRef is null)
        {
            return Result<string>.Failure(
                "DMG0048",
                ("message", "docker load did not report an image tag."),
                ("tarball", tarballPath));
        }

        return Result<string>.Success(imageRef);
    }

    /// <summary>
    /// Extracts the tag from the last <c>Loaded image:</c> line of
    /// <c>docker load</c>'s output.
    /// </summary>
    public static string? ParseLoadedImageRef(string combinedOutput)
    {
        // For the output "Loaded image: app:1\nLoaded image: app:2", the last match wins and
        // yields "app:2"; Trim also strips a trailing \r that `$` leaves inside the capture.
        var matches = LoadedImageRegex().Matches(combinedOutput);
        return matches.Count == 0
            ? null
            : matches[^1].Groups[1].Value.Trim();
    }

    /// <summary>
    /// Multiline lets `^` and `$` anchor at each line rather than only at the ends of the whole
    /// output.
    /// </summary>
    [GeneratedRegex(@"^Loaded image:\s*(.+)$", RegexOptions.Multiline)]
    private static partial Regex LoadedImageRegex();
}
