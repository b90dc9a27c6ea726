/*
 * Jupyter AST nodes that can be located, named and mapped to source lines.
 */
namespace Snowflake.SnowConvert.Jupyter.AST;

using Zenletia.Common.AST;

public interface IJupyter : IAst, ILocatable
{
    string GetLine(AstLocatorToken locator);
    string GetName();
}
