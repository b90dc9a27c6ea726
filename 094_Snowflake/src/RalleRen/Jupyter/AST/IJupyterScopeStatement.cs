/*
 * Jupyter node that resolves a scope name for a given locator.
 */
namespace Snowflake.SnowConvert.Jupyter.AST;

using Zenletia.Common.AST;

public interface IJupyterScopeStatement : IJupyter
{
    string GetScopeName(AstLocatorToken locator);
}
