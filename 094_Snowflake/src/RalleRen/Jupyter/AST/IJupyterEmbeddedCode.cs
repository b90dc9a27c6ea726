/*
 * Locatable compound node that exposes its embedded code as SqlSource.
 */
namespace Snowflake.SnowConvert.Jupyter.AST;

using Zenletia.Common.AST;

public interface IJupyterEmbeddedCode : ICompound, ILocatable
{
    public AstSource SqlSource { get; }
}
