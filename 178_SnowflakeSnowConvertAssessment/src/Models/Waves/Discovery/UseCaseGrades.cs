namespace Snowflake.SnowConvert.Assessment.Models.Waves.Discovery;

/// <summary>Provenance grade of a <c>waves/</c> use case (plan §5.1).</summary>
public static class UseCaseGrades
{
    /// <summary>The objects are the evidence (e.g. a certified Power BI dataset resolving to its Snowflake tables).</summary>
    public const string Evidenced = "evidenced";

    /// <summary>A Fabric Standard-Seed re-proposal of an existing evidenced use case.</summary>
    public const string Proposal = "proposal";
}
