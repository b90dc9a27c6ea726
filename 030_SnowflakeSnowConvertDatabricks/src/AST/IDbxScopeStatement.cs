using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Interface for Databricks statement nodes that know their scope.
/// </summary>
public interface IDbxScopeStatement : IDbx
{
    /// <summary>
    /// Returns the scope name for the given locator.
    /// </summary>
    /// <param name="locator">The token identifying the location within the source.</param>
    /// <returns>The scope name.</returns>
    string GetScopeName(AstLocatorToken locator);
}
