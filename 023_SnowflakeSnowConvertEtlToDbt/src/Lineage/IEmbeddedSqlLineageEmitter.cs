using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Lineage;

/// <summary>
/// Implemented by technologies that extract the embedded SQL of their sources for lineage.
/// </summary>
public interface IEmbeddedSqlLineageEmitter
{
    /// <summary>
    /// Whether this emitter handles <paramref name="source"/>.
    /// </summary>
    bool CanEmit(IAstSource source);

    /// <summary>
    /// Enumerates the embedded SQL the emitter recognizes in <paramref name="source"/>.
    /// </summary>
    IEnumerable<EmbeddedSqlFragment> EnumerateEmbeddedSql(
        IAstSource source,
        bool isParseAndAssess = true);
}
