using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;
using Snowflake.SnowConvert.Cli.Services.TermsConditions.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services;
using Snowflake.SnowConvert.Results;
using System.Text.Json;

namespace Snowflake.SnowConvert.Cli.Services.TermsConditions;

/// <summary>
/// Service for handling terms and conditions agreement storage and verification.
/// </summary>
public class TermsConditionsService(
    ILogger<TermsConditionsService> logger,
    IHomeDirectoryProvider homeDirectoryProvider,
    IPlatformUtils platformUtils) : ITermsConditionsService
{
    private const string CliFileName = "license-agreement.json";
    private const string UiAppName = "snowconvert-ai";
    private const string AcceptTermsEnvVar = "SCAI_ACCEPT_TERMS";
    private const string SourceEnvironmentVariable = "environment variable";
    private const string SourceUiStorage = "UI storage";

    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase
    };

    /// <summary>
    /// Checks if the terms and conditions v3.0.0 have been accepted from any source:
    /// 1. Environment variable (highest priority, syncs to CLI storage)
    /// 2. UI storage (syncs to CLI storage)
    /// 3. CLI storage (direct check)
    /// </summary>
    public bool IsAccepted()
    {
        // 1. Check environment variable (highest priority)
        if (IsAcceptedViaEnvironmentVariable())
        {
            logger.LogDebug("Terms and conditions accepted via {EnvVar} environment variable, syncing to CLI storage", AcceptTermsEnvVar);
            // Syncing copies acceptance into the CLI file, so later runs without the variable
            // still pass; a failed sync is only logged and the method still returns true.
            SyncAcceptanceToCli(SourceEnvironmentVariable);
            return true;
        }

        // 2. Check UI file first
        var uiStatus = ReadStatusFromFile(GetUiFilePath());
        // A missing, unreadable or malformed file yields null here, which simply falls through to
        // the next source.
        if (IsValidAcceptance(uiStatus))
        {
            logger.LogDebug("Terms and conditions accepted (UI storage), syncing to CLI storage");
            // The UI file is read only, never written; acceptance is copied into the CLI file so
            // it survives if the desktop app's file is removed.
            SyncAcceptanceToCli(SourceUiStorage);
            return true;
        }

        // 3. Fall back to CLI file
        var cliStatus = ReadStatusFromFile(GetCliFilePath());
        if (IsValidAcceptance(cliStatus))
        {
            logger.LogDebug("Terms and conditions accepted (CLI storage)");
            return true;
        }

        return false;
    }

    /// <summary>
    /// Syncs the terms acceptance to CLI storage, logging a warning if it fails.
    /// </summary>
    private void SyncAcceptanceToCli(string source)
    {
        var syncResult = RecordAcceptance();
        if (!syncResult.Ok)
        {
            logger.LogWarning("Failed to sync terms acceptance from {Source} to CLI storage. " +
                                 "Terms are still considered accepted from {Source}, but may need to be re-accepted if {Source} is no longer available. " +
                                 "Error: {ErrorCode} - {ErrorMessage}",
                source, source, source,
                syncResult.Error?.Code, syncResult.Error?.Message);
        }
    }

    /// <summary>
    /// Checks if terms are accepted via environment variable.
    /// Supports SCAI_ACCEPT_TERMS=true or SCAI_ACCEPT_TERMS=1
    /// </summary>
    private static bool IsAcceptedViaEnvironmentVariable()
    {
        var envValue = Environment.GetEnvironmentVariable(AcceptTermsEnvVar);
        if (string.IsNullOrEmpty(envValue))
        {
            return false;
        }

        // Remove potential quotes from shell
        var envValueTrimmed = envValue.Trim('"', '\'');
        // Only "true" in any case or exactly "1" count, after stripping surrounding single or
        // double quotes; "yes", "0" or " true" with spaces return false.
        return string.Equals(envValueTrimmed, "true", StringComparison.OrdinalIgnoreCase) ||
               string.Equals(envValueTrimmed, "1", StringComparison.Ordinal);
    }

    /// <summary>
    /// Records the terms and conditions acceptance for v3.0.0 to the CLI shared storage location.
    /// </summary>
    public Result RecordAcceptance()
    {
        try
        {
            var filePath = GetCliFilePath();
            var directory = Path.GetDirectoryName(filePath);

            // The directory is created, and hidden on Windows, only when it does not exist yet; an
            // existing directory keeps its attributes.
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                var dirInfo = Directory.CreateDirectory(directory);

                // Set hidden attribute on Windows
                if (platformUtils.IsWindows())
                {
                    dirInfo.Attributes |= FileAttributes.Hidden;
                }
            }

            var agreementFile = new LicenseAgreementFile
            {
                Status = new LicenseAgreementStatus
                {
                    Accepted = true,
                    Version = "3.0.0"
                }
            };

            var json = JsonSerializer.Serialize(agreementFile, JsonOptions);
            // The whole file is overwritten, so any extra content in an earlier CLI file is lost
            // on each recording.
            File.WriteAllText(filePath, json);

            logger.LogDebug("Terms and conditions acceptance recorded");
            return Result.Success();
        }
        catch (UnauthorizedAccessException ex)
        {
            logger.LogError(ex, "Access denied when recording terms and conditions acceptance");
            // Failures are returned as a Result rather than thrown, so callers such as the sync
            // step can continue.
            return Result.Failure(ScErrors.Terms.RecordingFailed("Access denied"));
        }
        catch (IOException ex)
        {
            logger.LogError(ex, "IO error when recording terms and conditions acceptance");
            return Result.Failure(ScErrors.Terms.RecordingFailed(ex.Message));
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Unexpected error when recording terms and conditions acceptance");
            return Result.Failure(ScErrors.Terms.RecordingFailed(ex.Message));
        }
    }

    /// <summary>
    /// Gets the terms and conditions text for v3.0.0.
    /// </summary>
    public string GetTermsContent()
    {
        return TermsConditionsContent.GetText();
    }

    /// <summary>
    /// Checks if the given status represents a valid acceptance of the current terms version.
    /// </summary>
    private static bool IsValidAcceptance(LicenseAgreementStatus? status)
    {
        // Both files must hold version "3.0.0" exactly; an accepted file with any other version,
        // or a missing status object, is treated as not accepted.
        return status is { Accepted: true } &&
               status.Version == "3.0.0";
    }

    /// <summary>
    /// Gets the file path where the CLI stores the license agreement.
    /// </summary>
    private string GetCliFilePath()
    {
        // Falls back to the user profile folder when the provider resolves no home directory.
        var homeDirectory = homeDirectoryProvider.ResolveHomeDirectory()
            ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

        // Adopt the file from its legacy location on first access so acceptance carries forward.
        return ScaiHomePaths.AdoptUserFile(homeDirectory, CliFileName, logger);
    }

    /// <summary>
    /// Gets the file path where the UI app stores the license agreement.
    /// This enables cross-app terms agreement sharing.
    /// </summary>
    /// <remarks>
    /// Platform-specific paths:
    /// - macOS: ~/Library/Application Support/snowconvert-ai/license-agreement.json
    /// - Linux: ~/.config/snowconvert-ai/license-agreement.json
    /// - Windows: %APPDATA%\snowconvert-ai\license-agreement.json (Roaming)
    /// </remarks>
    private string GetUiFilePath()
    {
        var homeDirectory = homeDirectoryProvider.ResolveHomeDirectory()
            ?? Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);

        if (platformUtils.IsMacOS())
        {
            return Path.Combine(
                homeDirectory,
                "Library",
                "Application Support",
                UiAppName,
                CliFileName);
        }

        if (platformUtils.IsWindows())
        {
            // Windows: %APPDATA% (Roaming) folder
            // Common path: C:\Users\{user}\AppData\Roaming\snowconvert-ai\license-agreement.json
            var appDataRoaming = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            // Windows uses the roaming application data folder rather than the resolved home
            // directory, so a home override does not affect this path.
            return Path.Combine(
                appDataRoaming,
                UiAppName,
                CliFileName);
        }

        // Linux: Use XDG-style path ~/.config/
        return Path.Combine(
            homeDirectory,
            ".config",
            UiAppName,
            CliFileName);
    }

    /// <summary>
    /// Reads and deserializes the license agreement status from a file.
    /// </summary>
    private LicenseAgreementStatus? ReadStatusFromFile(string filePath)
    {
        if (!File.Exists(filePath))
        {
            return null;
        }

        try
        {
            var json = File.ReadAllText(filePath);
            // The shared camel-case options let this read files written by RecordAcceptance, e.g.
            // {"status":{"accepted":true,"version":"3.0.0"}}.
            var agreementFile = JsonSerializer.Deserialize<LicenseAgreementFile>(json, JsonOptions);
            return agreementFile?.Status;
        }
        catch (JsonException ex)
        {
            logger.LogDebug(ex, "Failed to parse license agreement JSON");
        }
        catch (IOException ex)
        {
            logger.LogDebug(ex, "Failed to read license agreement file");
        }
        catch (UnauthorizedAccessException ex)
        {
            logger.LogDebug(ex, "Access denied reading license agreement file");
        }

        // Every read failure is logged at debug level only and reported as "no acceptance", never
        // as an error.
        return null;
    }
}
