namespace Snowflake.SnowConvert.Assessment.Models.Waves.UseCases;

/// <summary>Fixed vocabulary of deterministic relevance-signal kinds (plan §5.3).</summary>
public static class UseCaseSignalKinds
{
    /// <summary>A non-excluded reader workload referenced a member; detail is the distinct reader count.</summary>
    public const string Consumer = "consumer";

    /// <summary>A business-grade term reached a member's identity; detail is the matched term.</summary>
    public const string BusinessName = "businessName";

    /// <summary>The graph neighborhood has presentation context (BI unit, dashboard/report name).</summary>
    public const string PresentationLayer = "presentationLayer";

    /// <summary>Object flow crosses schemas or databases; detail is the count of further labels.</summary>
    public const string CrossSchemaFlow = "crossSchemaFlow";

    /// <summary>Some writer lands physical data; detail is the count of data-bearing writers.</summary>
    public const string LandsData = "landsData";

    /// <summary>The neighborhood relationship weight to OTHER Standard Seeds; detail is the integer weight.</summary>
    public const string RelatedSeeds = "relatedSeeds";

    /// <summary>Every conversion out of the current analysis is clean (no error/warning, not pending); detail is the unit count.</summary>
    public const string CleanConversion = "cleanConversion";

    /// <summary>At least one output-referenced conversion result is missing; detail is the missing count.</summary>
    public const string MissingObjects = "missingObjects";
}
