/*
 * Fills an AdditionalDetails object with post-conversion values under fixed key names. Each With
 * method writes one key through the indexer and returns this builder, so calls can be chained. All
 * writes go to the details object passed to the internal constructor, so the caller that created
 * the builder sees the results in that object.
 */
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Snow.Assessment;

public readonly struct PostConversionDetailsBuilder
{
    private readonly AdditionalDetails details;

    /// <summary>
    /// Only code in the same assembly can create a builder, and it must supply the details object
    /// that receives the writes.
    /// </summary>
    internal PostConversionDetailsBuilder(AdditionalDetails details)
    {
        this.details = details;
    }

    public PostConversionDetailsBuilder WithCharacterCount(string value)
    {
        details["CharacterCount"] = value;
        return this;
    }

    public PostConversionDetailsBuilder WithConversionStatus(string value)
    {
        details["ConversionStatus"] = value;
        return this;
    }

    public PostConversionDetailsBuilder WithCharacterConversionPercentage(string value)
    {
        details["CharacterConversionPercentage"] = value;
        return this;
    }

    public PostConversionDetailsBuilder WithLoCConversionPercentage(string value)
    {
        details["LoCConversionPercentage"] = value;
        return this;
    }

    public PostConversionDetailsBuilder WithManualEffort(string value)
    {
        details["ManualEffort"] = value;
        return this;
    }
}
