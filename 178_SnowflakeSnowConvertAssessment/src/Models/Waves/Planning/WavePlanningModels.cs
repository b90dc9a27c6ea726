namespace Snowflake.SnowConvert.Assessment.Models.Waves.Planning;

/// <summary>Seed provenance (plan §5.5): what an assigned root was originally selected as.</summary>
public static class WaveSeedKinds
{
    /// <summary>A use case directly (wave 1 from the selected use cases).</summary>
    public const string UseCase = "useCase";

    /// <summary>An individual object (pending analysis, or a manual plan edit).</summary>
    public const string Object = "object";

    /// <summary>A pending object analyzed and added by the user.</summary>
    public const string Pending = "pending";
}

/// <summary>Per-use-case effort calculation status (plan §5.9).</summary>
public static class UseCaseEffortStatuses
{
    /// <summary>
    /// Ok means effort was computed. The values are snake_case, unlike the camelCase vocabularies
    /// elsewhere, so compare the literal strings.
    /// </summary>
    public const string Ok = "ok";

    /// <summary>The source dialect has no effort model; effort is omitted from the report.</summary>
    public const string UnsupportedDialect = "unsupported_dialect";
}
