/*
 * Takes an AST source and returns a source builder, tagged with the source type it handles.
 */
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Preprocess;

public interface IEtlPreprocessTask
{
    string SourceType { get; }

    AstSourceBuilder Preprocess(IAstSource source);
}
