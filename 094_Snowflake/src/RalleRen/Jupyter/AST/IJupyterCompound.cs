/*
 * Jupyter compound node that also reports a list of names.
 */
namespace Snowflake.SnowConvert.Jupyter.AST;

using Zenletia.Common.AST;

public interface IJupyterCompound : ICompound, IJupyter
{
    string[] GetNames();
}
