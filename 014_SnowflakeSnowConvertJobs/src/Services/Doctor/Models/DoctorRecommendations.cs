namespace Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

/// <summary>
/// Advice of a doctor run; the thread count is null when this machine cannot tell it.
/// </summary>
public sealed record DoctorRecommendations
{
    public int? SuggestedMaxThreads { get; init; }

    public IReadOnlyList<string> Advice { get; init; } = [];
}
