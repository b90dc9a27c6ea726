using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.PowerBi;

/// <summary>
/// Checks that an archive may be expanded: member paths that stay inside the destination, and
/// member count and sizes within <see cref="PowerBiExtractionLimits"/>. Rejections use ASM0038.
/// </summary>
internal static class PowerBiArchiveSafety
{
    private const string Rejected = "ASM0038";

    /// <summary>
    /// The member path as a relative, '/'-separated path with no empty or "." segments. Rooted
    /// paths, drive letters, ".." segments and control characters are rejected.
    /// </summary>
    public static Result<string> NormalizeMemberPath(string memberPath)
    {
        if (string.IsNullOrWhiteSpace(memberPath))
        {
            return Result<string>.Failure(Rejected, "Archive contains a member with an empty path.");
        }

        if (memberPath.Any(char.IsControl))
        {
            return Result<string>.Failure(Rejected, $"Archive member '{PowerBiDiagnosticText.Sanitize(memberPath)}' has control characters in its path.");
        }

        var path = memberPath.Replace('\\', '/');
        if (path.StartsWith('/') || (path.Length >= 2 && path[1] == ':'))
        {
            return Result<string>.Failure(Rejected, $"Archive member '{PowerBiDiagnosticText.Sanitize(memberPath)}' has an absolute path.");
        }

        var segments = new List<string>();
        foreach (var segment in path.Split('/'))
        {
            if (segment.Length == 0 || segment == ".")
            {
                continue;
            }

            if (segment == "..")
            {
                return Result<string>.Failure(Rejected, $"Archive member '{PowerBiDiagnosticText.Sanitize(memberPath)}' climbs out of the archive root.");
            }

            segments.Add(segment);
        }

        if (segments.Count == 0)
        {
            return Result<string>.Failure(Rejected, $"Archive member '{PowerBiDiagnosticText.Sanitize(memberPath)}' names no file.");
        }

        return Result<string>.Success(string.Join('/', segments));
    }

    /// <summary>Fails when the member count, the largest member or the total exceeds the limits.</summary>
    public static Result ValidateLimits(int memberCount, long largestMemberBytes, long totalBytes, PowerBiExtractionLimits limits)
    {
        ArgumentNullException.ThrowIfNull(limits);

        if (memberCount > limits.MaxMemberCount)
        {
            return Result.Failure(Rejected, $"Archive has {memberCount} members; the limit is {limits.MaxMemberCount}.");
        }

        if (largestMemberBytes > limits.MaxMemberBytes)
        {
            return Result.Failure(Rejected, $"Archive member declares {largestMemberBytes} bytes; the per-member limit is {limits.MaxMemberBytes}.");
        }

        if (totalBytes > limits.MaxTotalBytes)
        {
            return Result.Failure(Rejected, $"Archive declares {totalBytes} bytes in total; the total limit is {limits.MaxTotalBytes}.");
        }

        return Result.Success();
    }
}
