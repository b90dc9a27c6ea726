using Zenletia.Common.AST;

namespace Miberia.Snow.Common.Tasks;

/// <summary>
/// Reworks an existing builder in place instead of producing a new one.
/// </summary>
public interface ISourceCodeReorderer
{
    /// <summary>
    /// Iterates over an existing builder's results element by element
    /// accumulating error execution per node.
    /// </summary>
    /// <param name="source"></param>
    /// <param name="builder"></param>
    /// <returns></returns>
    bool Execute(AstSource source, ref AstSourceBuilder builder);
}
