/*
 * Represents one ranked object with an id, optional source and target locations, and three
 * component scores that are kept out of JSON. Score combines the properties returned by
 * GetRelevantObjectProperties, weighting each by its Relevance attribute and then adding or
 * subtracting it, and caches the result. Equality rests on that score and the id.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json.Serialization;

namespace Miberia.Snow.Assessment;

public class RankedObjectItem: IReportField
{
    public string Id { get; init; } = string.Empty;
    [JsonIgnore]
    [Relevance(relevance: 1, shouldDecreaseScore: false)]
    public double ObjectTypeScore { get; init; }
    [JsonIgnore]
    [Relevance(relevance: 2, shouldDecreaseScore: false)]
    public double LinesScore { get; init; }
    [JsonIgnore]
    [Relevance(relevance: 3, shouldDecreaseScore: true)]
    public double EffortScore { get; init; }

    public bool CanBeShown => true;
    public RankedObjectDetails? Source { get; init; }
    public RankedObjectDetails? Target { get; init; }
    internal double Score
    {
        get
        {
            // Computed once per item; the properties are init-only, so the cached value matches
            // the values set at creation.
            m_score ??= AssessmentExtensions.GetRelevantObjectProperties(GetType()).Aggregate(0d, UpdateScore);
            return m_score.Value;
        }
    }

    private double UpdateScore(double totalScore, PropertyInfo property)
    {
        RelevanceAttribute? relevance = property.GetCustomAttribute(typeof(RelevanceAttribute)) as RelevanceAttribute;
        // Weight is CriteriaNumber + 1 - relevance. If the three marked properties are the
        // relevant ones, the weights are 3, 2 and 1, so scores of 100, 10 and 4 give 300 + 20 - 4
        // = 316.
        var weight = GetWeight(relevance.Relevance);
        // A null value counts as 0; any other value is converted through its string form.
        double propertyValue = (double.Parse(property.GetValue(this)?.ToString() ?? "0") * weight);
        return relevance.ShouldDecreaseScore ? totalScore - propertyValue : totalScore + propertyValue;

    }

    private static double GetWeight(double relevance) => CriteriaNumber + 1 - relevance;

    private static int CriteriaNumber => (m_criteriaNumber ??= AssessmentExtensions.GetRelevantObjectProperties(typeof(RankedObjectItem)).Count());
    private static double HighestPossibleScore
    {
        get
        {
            // Each increasing criterion is weighted by 100 and each decreasing one by 1; with
            // weights 3, 2 and 1 this gives 300 + 200 - 1 = 499.
            return (m_highestPossibleScore ??= AssessmentExtensions.GetRelevantObjectProperties(typeof(RankedObjectItem)).Aggregate(0d, (total, info) =>
            {
                RelevanceAttribute? relevance = (info.GetCustomAttribute(typeof(RelevanceAttribute)) as RelevanceAttribute);
                double value = GetWeight(relevance.Relevance) * (relevance.ShouldDecreaseScore ? 1 : 100);
                return relevance.ShouldDecreaseScore ? total - value : total + value;
            }));
        }
    }
    private static int? m_criteriaNumber = null;
    private static double? m_highestPossibleScore = null;
    private double? m_score = null;

    public override string ToString()
    {
        var type = GetType();
        var builder = new StringBuilder();
        builder.AppendLine($"-----------------------------------------------------");
        foreach (var property in type.GetProperties())
        {
            builder.AppendLine("\t" + property.Name + ": " + property.GetValue(this)?.ToString());
        }
        builder.AppendLine($"-----------------------------------------------------");

        return builder.ToString();
    }

    public override bool Equals(object? obj)
    {
        return obj is RankedObjectItem item
            && Score.Equals(item.Score)
            && Id.Equals(item.Id);
    }

    public override int GetHashCode()
    {
        // Uses only Score, which equal items share, so the hash agrees with Equals.
        return HashCode.Combine(Score);
    }
}
