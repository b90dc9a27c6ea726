/*
 * Builds shared-object names by joining an optional folder and name parts with underscores,
 * formatting the result for DDL, then appending a hash suffix and sanitizing the whole. The hash
 * comes from an identity key built from the raw, unsanitized parts, so inputs that sanitize to the
 * same text still get different suffixes. The two Resolve helpers fall back to a second value when
 * the first is null or whitespace.
 */
using System.Security.Cryptography;
using System.Text;

using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Builds deterministic names for shared reusable objects consumed from an external folder.
/// Names append an identity hash so a reusable definition and its mapping overrides never
/// collapse with definitions whose parent folder names only differed in characters that
/// sanitization normalizes.
/// </summary>
public static class InfPcSharedObjectNaming
{
    private const string FolderSeparator = "_";
    /// <summary>
    /// Joins the identity-key parts so boundaries stay distinct from underscores inside names:
    /// folder "A_B" with name "C" and folder "A" with name "B_C" hash differently.
    /// </summary>
    private const char IdentitySeparator = '\u001F';

    public static string BuildName(string declaringFolderName, string transformationName)
        => BuildSanitizedName(declaringFolderName, transformationName);

    /// <summary>
    /// The specialization key feeds only the hash, not the readable part, so specializations share
    /// a visible prefix and differ only by suffix.
    /// </summary>
    public static string BuildName(string declaringFolderName, string transformationName, string specializationKey)
        => SanitizeWithIdentitySuffix(
            InfPcNameUtilities.GetFormattedFullNameForDdl(
                JoinWithFolder(declaringFolderName, [transformationName])),
            IdentityKey(declaringFolderName, [transformationName, specializationKey]));

    /// <summary>
    /// A null containing folder becomes an empty string rather than null.
    /// </summary>
    public static string ResolveDeclaringFolder(string declaringFolderName, string containingFolderName)
        => string.IsNullOrWhiteSpace(declaringFolderName) ? containingFolderName ?? string.Empty : declaringFolderName;

    public static string ResolveDefinitionName(string declaringDefinitionName, string fallbackName)
        => string.IsNullOrWhiteSpace(declaringDefinitionName) ? fallbackName : declaringDefinitionName;

    public static string BuildMappingScopedName(string folderName, string mappingName, string instanceName)
        => BuildSanitizedName(folderName, mappingName, instanceName);

    private static string BuildSanitizedName(string folderName, params string[] nameParts)
        => SanitizeWithIdentitySuffix(
            InfPcNameUtilities.GetFormattedFullNameForDdl(JoinWithFolder(folderName, nameParts)),
            IdentityKey(folderName, nameParts));

    private static string JoinWithFolder(string folderName, string[] nameParts)
    {
        // A blank folder is dropped entirely, so the name never starts with a separator.
        if (string.IsNullOrWhiteSpace(folderName))
        {
            return string.Join(FolderSeparator, nameParts);
        }

        return string.Join(
            FolderSeparator,
            [folderName, ..nameParts]);
    }

    private static string IdentityKey(string folderName, string[] nameParts)
    {
        var folder = string.IsNullOrWhiteSpace(folderName) ? string.Empty : folderName;
        // Uppercasing makes the suffix case-insensitive: "a" and "A" yield the same hash.
        return string.Join(IdentitySeparator, [folder, ..nameParts]).ToUpperInvariant();
    }

    private static string SanitizeWithIdentitySuffix(string foldedName, string identityKey)
        => EtlNameUtilities.SanitizeIdentifier($"{foldedName}{FolderSeparator}{HashSuffix(identityKey)}", ensureNonEmpty: true);

    /// <summary>
    /// Keeps the first 8 lowercase hex characters, i.e. 32 bits of the SHA-256 digest.
    /// </summary>
    private static string HashSuffix(string identity)
        => Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(identity))).Substring(0, 8);
}
