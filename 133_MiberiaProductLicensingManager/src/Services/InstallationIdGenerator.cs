using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.Product.Licensing.LicenseModel.ErrorHandling;
using Miberia.Product.Licensing.Manager.Utils;

namespace Miberia.Product.Licensing.Manager.Services
{
    [ExcludeFromCodeCoverage]
    public static class InstallationIdGenerator
    {
        /// <summary>
        /// The word boundaries are redundant beside the hyphens; the anchors make a line match only
        /// if it is exactly one UUID, so trailing tokens like =PARTUUID= lines are rejected.
        /// </summary>
        private const string UuidRegexPattern =
            @"^[0-9a-fA-F]{8}\b-[0-9a-fA-F]{4}\b-[0-9a-fA-F]{4}\b-[0-9a-fA-F]{4}\b-[0-9a-fA-F]{12}$";

        /// <summary>
        /// The id of the computer used for activations
        /// </summary>
        private static readonly Lazy<string> ComputerId = new(() =>
        {
            // Both stay null on an unrecognised OS, which is what triggers
            // PlatformNotSupportedException below.
            string? commandCall = null;
            string? arguments = null;

            // This is used to parse the output of the command, depending on the OS
            Func<string, string> parserFunction = originalString => originalString;

            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                commandCall = "powershell.exe";
                // ReSharper disable once StringLiteralTypo
                arguments =
                                                 "-NoProfile -Command \"Get-CimInstance -ClassName Win32_ComputerSystemProduct | Select-Object -ExpandProperty UUID\"";
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
            {
                commandCall = "ioreg";
                arguments = "-c IOPlatformExpertDevice -d 2";
                parserFunction = ParseIoregOutput;
            }
            else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                // Linux returns directly because its lookup tries several commands rather than
                // parsing one output.
                return GetRootDiskUUID();
            }

            if (commandCall == null || arguments == null)
            {
                throw new PlatformNotSupportedException();
            }

            // Any text on standard error makes ExecuteCommand throw, so the Lazy caches that
            // exception and every later access to Value rethrows it.
            var response = ExecuteCommand(commandCall, arguments);

            // On macOS the parser yields an empty string when no serial line is found, so the ID
            // then depends only on the key and seed.
            return parserFunction(response);
        });

        /// <summary>
        /// Generates the ID of an installation given a license key randomly selected seed. The id depends on the license key.
        /// </summary>
        /// <param name="licenseKey">The license key corresponding to the license.</param>
        /// <param name="normalized">Sometimes, we might need to normalize input keys so that installation id can be verified easily with, for example, templated licenses</param>
        /// <returns>A non-null, non-empty string, representing the ID of this installation, depending on the license key. The value returned by this function should not change depending on the hardware/OS changes or over time.</returns>
        public static string Generate(string licenseKey, string randomSeed, bool normalized = true)
        {
            return GenerateWithComputerId(licenseKey, randomSeed, ComputerId.Value, normalized);
        }

        /// <summary>
        /// Concatenation has no separator, so shifting characters between key, computer ID and seed
        /// yields the same hash.
        /// </summary>
        public static string GenerateWithComputerId(string licenseKey, string randomSeed, string computerId, bool normalized = true)
        {
            // Order of the parts matters; the server must hash the same concatenation to verify
            // the installation ID.
            var textToHash = licenseKey + computerId + randomSeed;
            return Hash(textToHash, normalized);
        }

        private static string GetRootDiskUUID()
        {
            var findmntHdd = ExecuteCommand("findmnt", "-n -o SOURCE /");
            findmntHdd = findmntHdd.Trim();
            // When findmnt prints nothing, blkid gets a literal substitution text, which only
            // expands if a shell interprets the arguments.
            if (string.IsNullOrWhiteSpace(findmntHdd))
            {
                // Use a command substitution when running the command. This fallback will be ignored if
                // findmnt worked
                findmntHdd = "$(findmnt -n -o SOURCE /)";
            }
            
            // Tried in order; the first command whose output holds a line that is exactly a UUID
            // wins.
            List<(string command, string arguments)> commands =
            [
                ("findmnt", "/ -o UUID -n"), ("blkid", $"-s UUID -o value {findmntHdd}"),
                ("lsblk", " -nro UUID")
            ];
            foreach (var (command, arguments) in commands)
            {
                var result = ExecuteCommand(command, arguments);
                if (!string.IsNullOrWhiteSpace(result))
                {
                    // Some version of findmnt deliver last the token =PARTUUID=, and that should not be confused with the output
                    var uuid = result.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries)
                        .FirstOrDefault(line => Regex.IsMatch(line, UuidRegexPattern))?.Trim();

                    if (uuid != null)
                    {
                        return uuid;
                    }
                }
            }

            // Reached when every command printed nothing usable, including when none printed a
            // UUID-shaped line.
            throw new Exception("Could not retrieve UUID for the root disk.");
        }

        private static string ParseIoregOutput(string response)
        {
            // Splits on Environment.NewLine, which matches the newline ioreg prints on macOS.
            var lines = response.Split(Environment.NewLine, StringSplitOptions.None)
                .Select(line => line.Trim())
                .ToList();

            foreach (var line in lines)
            {
                if (line.StartsWith("\"IOPlatformSerialNumber\" = "))
                {
                    // Only the surrounding quotes are stripped; the serial's inner text is kept
                    // verbatim.
                    var serial = line.Substring("\"IOPlatformSerialNumber\" = ".Length).Trim('"');
                    return serial;
                }
            }

            return string.Empty;
        }

        private static string ExecuteCommand(string command, string arguments)
        {
            using var process = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = command,
                    Arguments = arguments,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                }
            };

            var errorBuilder = new StringBuilder();
            process.ErrorDataReceived += (_, args) =>
            {
                if (args.Data != null)
                {
                    errorBuilder.Append(args.Data);
                }
            };

            process.Start();
            // Standard error is read asynchronously while standard output is read synchronously,
            // so neither pipe can fill and block the child.
            process.BeginErrorReadLine();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            var errors = errorBuilder.ToString();
            // Any standard error output counts as failure even if the exit code was zero and
            // output was produced.
            if (!string.IsNullOrEmpty(errors))
            {
                throw new UnexpectedSerialNumberOutputException(errors, true);
            }

            return output;
        }

        private static string Hash(string originalText, bool normalized)
        {
            if (normalized)
            {
                // Normalising strips whitespace before hashing, so keys differing only in spaces
                // or line breaks produce the same ID.
                originalText = originalText.RemoveWhitespace();
            }
            // Output is 64 bytes of SHA-512, which encodes to an 88-character Base64 string.
            using var sha512 = SHA512.Create();
            var bytes = sha512.ComputeHash(Encoding.UTF8.GetBytes(originalText));
            return Convert.ToBase64String(bytes);
        }
    }
}
