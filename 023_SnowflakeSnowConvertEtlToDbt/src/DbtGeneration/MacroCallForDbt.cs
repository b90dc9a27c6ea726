/*
 * Describes a dbt model produced by calling a named macro instead of emitting a query. It keeps
 * the transformation and metadata the model came from, plus optional bindings for the macro's
 * inbound sources. Every value comes through the constructor and is init-only afterwards.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;
namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public class MacroCallForDbt: ITranslationResult
{
    /// <summary>
    /// Starts as an empty sequence rather than null, and can be filled only through an object
    /// initializer.
    /// </summary>
    public Sequence<IComment> LeadingComments { get; init; } = Sequence<IComment>.Empty;

    /// <summary>
    /// sourceElementOutput comes before overrideName here, the reverse of IntermediateQueryForDbt,
    /// so positional callers must follow this order.
    /// </summary>
    public MacroCallForDbt(
        string qualifiedMacroName,
        string transformationName,
        Transformation transformation,
        DbtArtifactMetadata metadata,
        string? sourceElementOutput = null,
        string? overrideName = null,
        Dictionary<string, MacroInputBinding>? inboundSources = null)
    {
        QualifiedMacroName = qualifiedMacroName;
        TransformationName = transformationName;
        Transformation = transformation;
        Metadata = metadata;
        SourceElementOutput = sourceElementOutput;
        OverrideName = overrideName;
        InboundSources = inboundSources;
    }

    public string QualifiedMacroName { get; init; }

    public string TransformationName { get; init; }
    
    public Transformation Transformation { get; init; }
    
    public DbtArtifactMetadata Metadata { get; init; }

    public string? SourceElementOutput { get; init; }

    public string? OverrideName { get; init; }

    /// <summary>
    /// Null when the caller passes no bindings; the constructor stores the caller's dictionary
    /// reference itself.
    /// </summary>
    public Dictionary<string, MacroInputBinding>? InboundSources { get; init;  }

    /// <summary>
    /// Uses OverrideName unless it is null, then TransformationName.
    /// </summary>
    public string Name => OverrideName ?? TransformationName;
}
