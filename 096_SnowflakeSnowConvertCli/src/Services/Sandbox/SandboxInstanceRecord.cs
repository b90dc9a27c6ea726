using System.Globalization;
using System.IO;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Sandbox
{
    public static class SandboxInstanceRecord
    {
        /// <summary>
        ///     Writes <c>instance.yml</c> and <c>connection.yml</c> under <paramref name="root"/>.
        ///     The record names the endpoint but never a password.
        /// </summary>
        /// <remarks>
        ///     No parameter here accepts a secret, so a record here could not carry a password even
        ///     by accident.
        /// </remarks>
        public static Result<string> Write(
            string root,
            string service,
            string host,
            string engine,
            int port,
            int? ssisPort,
            string jobs,
            string bridge,
            string probe)
        {
            // Nothing below takes a secret parameter, so none can reach the file; the final check
            // is insurance that a future edit adding one still refuses to commit it to disk.
            var instance = string.Join('\n', new[]
            {
                $"service: {service}",
                $"engine: {engine}",
                $"host: {host}",
                $"port: {port}",
                $"ssis_port: {(ssisPort?.ToString(CultureInfo.InvariantCulture) ?? null)}",
                $"jobs: {jobs}",
                $"bridge: {bridge}",
                $"probe: {probe}",
                ""
            });

            // The check runs on the composed text, so a "password:" key is refused whichever field
            // supplies it, including a value inside service, jobs, bridge or probe; the match
            // ignores case.
            if (instance.Contains("password:", System.StringComparison.OrdinalIgnoreCase))
            {
                return Result<string>.Failure(
                    "SBX0001",
                    ("message", "sandbox record must not contain a password."));
            }

            // Refusal happens before any file is touched, so a rejected record leaves the
            // directory unchanged.
            try
            {
                // CreateDirectory does nothing when root already exists, so rewriting a record
                // overwrites both files in place.
                Directory.CreateDirectory(root);
                var path = Path.Combine(root, "instance.yml");
                File.WriteAllText(path, instance);
                var connection = Path.Combine(root, "connection.yml");
                // If this second write fails, instance.yml has already been written and stays on
                // disk while the call reports SBX0001.
                File.WriteAllText(
                    connection,
                    string.Join('\n', new[]
                    {
                        $"name: {service}",
                        $"engine: {engine}",
                        $"host: {host}",
                        $"port: {port}",
                        ""
                    }));
                // The returned path is instance.yml, not connection.yml.
                return Result<string>.Success(path);
            }
            catch (System.Exception exception) when (exception is IOException or System.UnauthorizedAccessException)
            {
                // Only IO and access errors become SBX0001; any other exception propagates to the
                // caller.
                return Result<string>.Failure(
                    "SBX0001",
                    ("message", $"could not write the sandbox record under {root}: {exception.Message}"));
            }
        }
    }
}
