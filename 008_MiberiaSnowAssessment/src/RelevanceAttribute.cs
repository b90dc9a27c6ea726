using System;

namespace Miberia.Snow.Assessment;

/// <summary>
/// RelevanceAttribute is used to indicate the relevance level of a particular pattern in the source.
/// </summary>
public class RelevanceAttribute : Attribute
{
    public RelevanceAttribute(double relevance, bool shouldDecreaseScore = false)
    {
        // Zero is allowed. Only negative values are rejected.
        if (relevance < 0)
        {
            throw new ArgumentException("Priority should be a positive value");
        }

        Relevance = relevance;
        ShouldDecreaseScore = shouldDecreaseScore;
    }

    /// <summary>
    /// Relevance or "Risk" level
    /// </summary>
    public double Relevance { get; }

    public bool ShouldDecreaseScore { get; }
}
