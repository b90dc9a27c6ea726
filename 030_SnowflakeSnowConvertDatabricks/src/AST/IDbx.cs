using Zenletia.Common.AST;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Base interface for all Databricks AST nodes.
/// </summary>
public interface IDbx : IAst, IVisitable<IAst>, ILocatable
{
    /// <summary>
    /// Returns the source text for the specified locator token.
    /// </summary>
    /// <param name="locator">The token identifying the location within the source.</param>
    /// <returns>The source text at the specified location.</returns>
    string GetLine(AstLocatorToken locator);

    /// <summary>
    /// Returns the name of this node.
    /// </summary>
    /// <returns>The node name.</returns>
    string GetName();
}
