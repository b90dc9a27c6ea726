using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public interface ISqlQueryForDbt : ITranslationResult
{
    /// <summary>
    /// It must be all encapsulated within a batch to write a valid independent SQL.
    /// </summary>
    public ICompound SqlQueryAst { get; }

    /// <summary>
    /// The new members hide those of ITranslationResult and must return the same values.
    /// </summary>
    public new string TransformationName { get; }

    public new Transformation Transformation { get; }

    public new DbtArtifactMetadata Metadata { get; }

    public new string SourceElementOutput { get; }
}
