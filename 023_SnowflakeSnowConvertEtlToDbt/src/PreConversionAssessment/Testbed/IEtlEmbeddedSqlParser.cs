using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// The one place embedded text is turned into a tree.
/// </summary>
public interface IEtlEmbeddedSqlParser
{
    /// <summary>
    /// Full parse of the text.
    /// </summary>
    AstSource Parse(string sqlText);

    /// <summary>
    /// Parses the text for its statement structure.
    /// </summary>
    AstSource ParseStructure(string sqlText);

    /// <summary>
    /// Works on an already parsed tree, so parse first.
    /// </summary>
    StatementProfile ProfileOf(AstSource parsed);
}
